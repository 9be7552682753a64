/*
 * Holds one RSS channel as a bindable object with channel-level text fields, two dates and an
 * observable list of items. Every property setter stores the value and then raises PropertyChanged
 * with that property's own name, so a data-bound UI refreshes the field that changed. Changes to
 * the item list are forwarded as well. The constructor subscribes to the collection's
 * CollectionChanged event and re-raises it as a change of Items. Adding, removing or replacing an
 * item therefore notifies the same listeners as assigning a whole new list.
 */
using System;
using System.Linq;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace WebRSSBuilder.Core
{
    public class RSSFeed : INotifyPropertyChanged
    {

        /// <summary>
        /// String fields start as empty strings, not null. When a source file lacks an element, the
        /// XLinq loader stores null in most of these fields, and the writer skips null fields. So
        /// null means absent, and an empty string means present but blank.
        /// </summary>
        private string title = "";

        public string Title
        {
            get { return title; }
            set
            {
                title = value;
                // The name passed here must match the property name exactly. Binding listeners
                // compare it as a string, so a mismatched name would leave bound controls showing
                // stale values.
                OnPropertyChanged("Title");
            }
        }

        private string link = "";

        public string Link
        {
            get { return link; }
            set
            {
                link = value;
                OnPropertyChanged("Link");
            }
        }

        private string webURL = "";

        public string WebURL
        {
            get { return webURL; }
            set
            {
                webURL = value;
                OnPropertyChanged("WebURL");
            }
        }

        private string managingEditor = "";

        /// <summary>
        /// The public name is spelled ManagiongEditor, and the change event uses that same
        /// spelling. The backing field and the XML element use managingEditor.
        /// </summary>
        public string ManagiongEditor
        {
            get { return managingEditor; }
            set
            {
                managingEditor = value;
                OnPropertyChanged("ManagiongEditor");
            }
        }

        private string copyright = "";

        public string Copyright
        {
            get { return copyright; }
            set
            {
                copyright = value;
                OnPropertyChanged("Copyright");
            }
        }

        /// <summary>
        /// Language is the only string with a non-empty default, en-us. A feed loaded from XML
        /// without a language element ends up with null instead, because the loader assigns
        /// whatever GetElement returns.
        /// </summary>
        private string language = "en-us";

        public string Language
        {
            get { return language; }
            set
            {
                language = value;
                OnPropertyChanged("Language");
            }
        }

        private string editor = "";

        public string Editor
        {
            get { return editor; }
            set
            {
                editor = value;
                OnPropertyChanged("Editor");
            }
        }

        private string webmaster = "";
        public string Webmaster
        {
            get { return webmaster; }
            set
            {
                webmaster = value;
                OnPropertyChanged("Webmaster");
            }
        }

        private string description = "";

        public string Description
        {
            get { return description; }
            set
            {
                description = value;
                OnPropertyChanged("Description");
            }
        }

        private string imgURL = "";

        public string ImgURL
        {
            get { return imgURL; }
            set
            {
                imgURL = value;
                OnPropertyChanged("ImgURL");
            }
        }

        private string imgTitle = "";

        public string ImgTitle
        {
            get { return imgTitle; }
            set
            {
                imgTitle = value;
                OnPropertyChanged("ImgTitle");
            }
        }

        private string imgLink = "";

        public string ImgLink
        {
            get { return imgLink; }
            set
            {
                imgLink = value;
                OnPropertyChanged("ImgLink");
            }
        }

        private string ftpSite = "";

        public string FtpSite
        {
            get { return ftpSite; }
            set
            {
                ftpSite = value;
                OnPropertyChanged("FtpSite");
            }
        }

        private string styleSheet = "";

        public string StyleSheet
        {
            get { return styleSheet; }
            set
            {
                styleSheet = value;
                OnPropertyChanged("StyleSheet");
            }
        }

        private string styleType = "";

        public string StyleType
        {
            get { return styleType; }
            set
            {
                styleType = value;
                OnPropertyChanged("StyleType");
            }
        }

        private string subject = "";

        public string Subject
        {
            get { return subject; }
            set
            {
                subject = value;
                OnPropertyChanged("Subject");
            }
        }

        /// <summary>
        /// If never assigned, this field is DateTime.MinValue. The writer treats that value as no
        /// date and omits the element. A date that fails to parse on load also arrives here as
        /// MinValue.
        /// </summary>
        DateTime pubDate;

        public DateTime PubDate
        {
            get { return pubDate; }
            set
            {
                pubDate = value;
                OnPropertyChanged("PubDate");
            }
        }

        DateTime lastBuildDate;

        public DateTime LastBuildDate
        {
            get { return lastBuildDate; }
            set
            {
                lastBuildDate = value;
                OnPropertyChanged("LastBuildDate");
            }
        }

        private string filename = "";

        public string FileName
        {
            get { return filename; }
            set
            {
                filename = value;
                OnPropertyChanged("FileName");
            }
        }

        private string category = "";

        public string Category
        {
            get { return category; }
            set
            {
                category = value;
                OnPropertyChanged("Category");
            }
        }

        private string generator = "";

        public string Generator
        {
            get { return generator; }
            set
            {
                generator = value;
                OnPropertyChanged("Generator");
            }
        }

        private string docs = "";

        public string Docs
        {
            get { return docs; }
            set
            {
                docs = value;
                OnPropertyChanged("Docs");
            }
        }

        private string cloudDomain = "";

        public string CloudDomain
        {
            get { return cloudDomain; }
            set
            {
                cloudDomain = value;
                OnPropertyChanged("CloudDomain");
            }
        }

        private string cloudRegisterProcedure = "";

        public string CloudRegisterProcedure
        {
            get { return cloudRegisterProcedure; }
            set
            {
                cloudRegisterProcedure = value;
                OnPropertyChanged("CloudRegisterProcedure");
            }
        }

        private string cloudProtocol = "";

        public string CloudProtocol
        {
            get { return cloudProtocol; }
            set
            {
                cloudProtocol = value;
                OnPropertyChanged("CloudProtocol");
            }
        }

        private string cloudPort = "";

        public string CloudPort
        {
            get { return cloudPort; }
            set
            {
                cloudPort = value;
                OnPropertyChanged("CloudPort");
            }
        }

        private string cloudPath = "";

        public string CloudPath
        {
            get { return cloudPath; }
            set
            {
                cloudPath = value;
                OnPropertyChanged("CloudPath");
            }
        }

        private string ttl = "";

        public string Ttl
        {
            get { return ttl; }
            set
            {
                ttl = value;
                OnPropertyChanged("Ttl");
            }
        }

        private string rating = "";
        public string Rating
        {
            get { return rating; }
            set
            {
                rating = value;
                OnPropertyChanged("Rating");
            }
        }

        private string textInput = "";

        public string TextInput
        {
            get { return textInput; }
            set
            {
                textInput = value;
                OnPropertyChanged("TextInput");
            }
        }

        private string skipDays = "";

        public string SkipDays
        {
            get { return skipDays; }
            set
            {
                skipDays = value;
                OnPropertyChanged("SkipDays");
            }
        }

        /// <summary>
        /// The list is an ObservableCollection so bound lists see single additions and removals,
        /// not only replacement of the whole list.
        /// </summary>
        ObservableCollection<RSSItem> items = new ObservableCollection<RSSItem>();

        public ObservableCollection<RSSItem> Items
        {
            get { return items; }
            set
            {
                items = value;
                OnPropertyChanged("Items");
            }
        }

        private string skiphours = "";

        public string SkipHours
        {
            get { return skiphours; }
            set
            {
                skiphours = value;
                OnPropertyChanged("SkipHours");
            }
        }

        /// <summary>
        /// Assigning Items through the property raises PropertyChanged, but no listener can be
        /// attached during construction, so no one is notified. The subscription that follows ties
        /// later item changes to the Items notification.
        /// </summary>
        public RSSFeed()
        {
            Items = new ObservableCollection<RSSItem>();
            Items.CollectionChanged += items_CollectionChanged;
        }

        /// <summary>
        /// Gives read-only positional access and returns null for an index at or past the end
        /// instead of throwing. With three items, this[2] returns the last item and this[3] returns
        /// null.
        /// </summary>
        public RSSItem this[int index]
        {        
            get
            {
                if (index < Items.Count)
                    return Items[index];
                else
                    return null;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This method is public, so other code can raise a change notification for any name. The
        /// null check skips the call when nobody has subscribed, because invoking a null delegate
        /// would throw.
        /// </summary>
        public void OnPropertyChanged(string PropertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(PropertyName));
        }

        /// <summary>
        /// Turns every add, remove, replace, move or reset on the subscribed item collection into a
        /// PropertyChanged for Items. A listener on the feed therefore learns of item edits without
        /// subscribing to the collection itself.
        /// </summary>
        private void items_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            OnPropertyChanged("Items");
        }
     
    }
 }
