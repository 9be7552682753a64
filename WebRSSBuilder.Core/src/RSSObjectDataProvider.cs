/*
 * Presents one RSSFeed to data-bound pages as a flat object. Channel fields are mirrored as
 * properties, and items are exposed through DataObjectMethod-tagged select, insert, update and
 * delete methods. The feed comes from an IRSSFeedController, either in the two-argument
 * constructor or later through Load once Controller and URL are set; before that, the property
 * accessors and item methods throw NullReferenceException. Channel setters change only the
 * in-memory feed and set IsChanged. Add, a matching Update and a matching Delete write the whole
 * feed at once through Save. Items are identified by Title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace WebRSSBuilder.Core
{
    public class RSSObjectDataProvider
    {
        /// <summary>
        /// Feed stays null until a load succeeds. IsChanged is set to true by every property setter
        /// in this class, and neither Load nor Save resets it.
        /// </summary>
        RSSFeed Feed;
        IRSSFeedController controller;
        string url;
        bool IsChanged = false;

        /// <summary>
        /// Assigning a new controller or URL does not reload the feed. Call Load afterwards for the
        /// new source to take effect.
        /// </summary>
        public IRSSFeedController Controller
        {
            get { return controller; }
            set { controller = value; }
        }

        public string URL
        {
            get { return url; }
            set { url = value; }
        }

        /// <summary>
        /// Each pass-through property reads and writes the wrapped feed directly, so its setter
        /// also raises RSSFeed's PropertyChanged. Nothing is persisted until Save runs, and no
        /// channel setter calls Save.
        /// </summary>
        public string Title
        {
            get { return Feed.Title; }
            set
            {
                Feed.Title = value;
                IsChanged = true;
            }
        }

        public string Generator
        {
            get { return Feed.Generator; }
            set
            {
                Feed.Generator = value;
                IsChanged = true;
            }
        }

        public string Docs
        {
            get { return Feed.Docs; }
            set
            {
                Feed.Docs = value;
                IsChanged = true;
            }
        }

        public string CloudDomain
        {
            get { return Feed.CloudDomain; }
            set
            {
                Feed.CloudDomain = value;
                IsChanged = true;
            }
        }

        public string CloudPort
        {
            get { return Feed.CloudPort; }
            set
            {
                Feed.CloudPort = value;
                IsChanged = true;
            }
        }

        public string CloudPath
        {
            get { return Feed.CloudPath; }
            set
            {
                Feed.CloudPath = value;
                IsChanged = true;
            }
        }

        public string CloudRegisterProcedure
        {
            get { return Feed.CloudRegisterProcedure; }
            set
            {
                Feed.CloudRegisterProcedure = value;
                IsChanged = true;
            }
        }

        public string CloudProtocol
        {
            get { return Feed.CloudProtocol; }
            set
            {
                Feed.CloudProtocol = value;
                IsChanged = true;
            }
        }

        public string Ttl
        {
            get { return Feed.Ttl; }
            set
            {
                Feed.Ttl = value;
                IsChanged = true;
            }
        }

        public string Rating
        {
            get { return Feed.Rating; }
            set
            {
                Feed.Rating = value;
                IsChanged = true;
            }
        }

        public string TextInput
        {
            get { return Feed.TextInput; }
            set
            {
                Feed.TextInput = value;
                IsChanged = true;
            }
        }

        public string SkipDays
        {
            get { return Feed.SkipDays; }
            set
            {
                Feed.SkipDays = value;
                IsChanged = true;
            }
        }

        public string SkipHours
        {
            get { return Feed.SkipHours; }
            set
            {
                Feed.SkipHours = value;
                IsChanged = true;
            }
        }

        public string Link
        {
            get { return Feed.Link; }
            set
            {
                Feed.Link = value;
                IsChanged = true;
            }
        }

        public string Category
        {
            get { return Feed.Category; }
            set
            {
                Feed.Category = value;
                IsChanged = true;
            }
        }

        public string ManagiongEditor
        {
            get { return Feed.ManagiongEditor; }
            set
            {
                Feed.ManagiongEditor = value;
                IsChanged = true;
            }
        }

        public string WebURL
        {
            get { return Feed.WebURL; }
            set
            {
                Feed.WebURL = value;
                IsChanged = true;
            }
        }

        public string Copyright
        {
            get { return Feed.Copyright; }
            set
            {
                Feed.Copyright = value;
                IsChanged = true;
            }
        }

        public string Language
        {
            get { return Feed.Language; }
            set
            {
                Feed.Language = value;
                IsChanged = true;
            }
        }

        public string Editor
        {
            get { return Feed.Editor; }
            set
            {
                Feed.Editor = value;
                IsChanged = true;
            }
        }

        public string Webmaster
        {
            get { return Feed.Webmaster; }
            set
            {
                Feed.Webmaster = value;
                IsChanged = true;
            }
        }

        public string Description
        {
            get { return Feed.Description; }
            set
            {
                Feed.Description=value;
                IsChanged = true;
            }
        }

        public string ImgURL
        {
            get { return Feed.ImgURL; }
            set
            {
                Feed.ImgURL = value;
                IsChanged = true;
            }
        }

        public string ImgTitle
        {
            get { return Feed.ImgTitle; }
            set
            {
                Feed.ImgTitle = value;
                IsChanged = true;
            }
        }

        public string ImgLink
        {
            get { return Feed.ImgLink; }
            set
            {
               Feed.ImgLink=value;
               IsChanged = true;
            }
        }

        public string FtpSite
        {
            get { return Feed.FtpSite; }
            set
            {
               Feed.FtpSite = value;
               IsChanged = true;
            }
        }

        public string StyleSheet
        {
            get { return Feed.StyleSheet; }
            set
            {
                Feed.StyleSheet = value;
                IsChanged = true;
            }
        }

        public string StyleType
        {
            get { return Feed.StyleType; }
            set
            {
                Feed.StyleType = value;
                IsChanged = true;
            }
        }

        public string Subject
        {
            get { return Feed.Subject; }
            set
            {
                Feed.Subject = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// DateTime.MinValue here means no date. The XLinq controller leaves the pubDate element
        /// out when saving that value.
        /// </summary>
        public DateTime PubDate
        {
            get { return Feed.PubDate; }
            set
            {
                Feed.PubDate = value;
                IsChanged = true;
            }
        }
        
        public DateTime LastBuildDate
        {
            get { return Feed.LastBuildDate; }
            set
            {
                Feed.LastBuildDate = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Although private, this property decides where the feed is saved. SaveFeed writes to this
        /// path, and the XLinq loader sets it to the URL the feed came from.
        /// </summary>
        private string FileName
        {
            get { return Feed.FileName; }
            set
            {
                Feed.FileName = value;
                IsChanged = true;
            }
	    }

        public RSSObjectDataProvider()
        {
        }

        /// <summary>
        /// Loads immediately. A load failure or a null Controller throws out of the constructor, so
        /// no usable instance is produced.
        /// </summary>
        public RSSObjectDataProvider(string url, IRSSFeedController Controller)
        {
            this.Controller = Controller;
            this.url = url;
            Feed = this.Controller.LoadRss(this.url);
        }

        /// <summary>
        /// Does nothing when either the controller or the url is missing. On success, the new feed
        /// replaces the old one outright and discards unsaved edits, while IsChanged keeps its
        /// previous value.
        /// </summary>
        public void Load()
        {
            if (controller != null && url != null)
                Feed = controller.LoadRss(url);
        }

        /// <summary>
        /// Persists the whole feed, not only the changed parts; with the XLinq controller this
        /// rewrites the file at Feed.FileName. Controller must be set first, because it is called
        /// without a null check.
        /// </summary>
        public void Save()
        {
            controller.SaveFeed(Feed);
        }

        [DataObjectMethod(DataObjectMethodType.Select)]
        public ObservableCollection<RSSItem> GetAllItems()
        {
            // Returns the feed's own collection. Edits made through it change the feed at once and
            // raise its Items notification, but they are written out only by a later Save.
            return Feed.Items;
        }

        /// <summary>
        /// Compares id with each Title using ordinal, case-sensitive equality and returns the first
        /// match. With titles A, B, B, GetItem("B") returns the second item, and an unknown title
        /// gives null.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Select)]
        public RSSItem GetItem(string id)
        {
            for (int i = 0; i < Feed.Items.Count; i++)
                if (Feed.Items[i].Title == id)
                    return Feed.Items[i];

            return null;
        }

        /// <summary>
        /// Finds the first item whose Title equals R.Title, puts R in that slot and saves. Because
        /// the title is the lookup key, an R carrying a changed title matches nothing and returns
        /// false without saving.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Update)]
        public bool Update(RSSItem R)
        {
            for (int i = 0; i < Feed.Items.Count; i++)
                if (Feed.Items[i].Title == R.Title)
                {
                    Feed.Items[i] = R;
                    Save();
                    return true;
              }
            return false;
        }

        /// <summary>
        /// Inserts at position zero, so the newest item comes first in Items and in the saved file.
        /// There is no duplicate-title check; if R repeats an existing title, later title lookups
        /// find R first. Returns true whenever Insert and Save do not throw.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Insert)]
        public bool Add(RSSItem R)
        {
                Feed.Items.Insert(0, R);
                Save();
                return true;
        }

        /// <summary>
        /// Removes the first item whose Title equals R.Title and then saves. The loop stops right
        /// after the removal because the remaining indexes have shifted. Returns true even when no
        /// title matched, and in that case nothing is saved.
        /// </summary>
        [DataObjectMethod(DataObjectMethodType.Delete)]
        public bool Delete(RSSItem R)
        {
            for (int i = 0; i < Feed.Items.Count; i++)
                if (Feed.Items[i].Title == R.Title)
                {
                    Feed.Items.Remove(Feed.Items[i]);
                    Save();
                    break;
                }
            return true;
        }
    }
}
