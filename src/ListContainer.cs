/*
 * Lays shortcut entries out in fixed-height columns for the main window's item control. Callers
 * clear the container, then add items in display order. Each item goes into the current column
 * unless it would overflow; in that case a new column is appended and becomes current. Changes to
 * the column collection are reported as a Lists property change so bindings refresh.
 */
using ShortCutHelper.Util;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using static ShortCutHelper.Model.DataJson;

namespace ShortCutHelper
{
    public class ListContainer : INotifyPropertyChanged
    {
        private ObservableCollection<ListController> _lists = null!;
        /// <summary>
        /// Index of the column being filled. It is always the last one, since columns are only
        /// appended and Clear resets it to 0.
        /// </summary>
        public int ListPoint { get; set; }

        public ObservableCollection<ListController> Lists
        {
            get
            {
                return _lists;
            }
            set
            {
                _lists = value;
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Lists)));
            }
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        public ListContainer()
        {
            // Starting with one empty column lets AddItem index Lists[ListPoint] without a check.
            Lists = new ObservableCollection<ListController> { new ListController() };
            ListPoint = 0;
            Lists.CollectionChanged += Lists_CollectionChanged;
        }
        private void Lists_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Lists)));

        }
        public void AddItem(KeyItemBase item)
        {
            // Parsed as (title and under 60 left) or (any item and under 20 left). With MaxHeight
            // 600 and CountHeight 550, 50 is left, so a title opens a new column while a content
            // entry still fits. The 60 is room for a 40-high title plus one 20-high entry.
            if (item.Kind == 0 && (Lists[ListPoint].MaxHeight - Lists[ListPoint].CountHeight < 60) || (Lists[ListPoint].MaxHeight - Lists[ListPoint].CountHeight < 20))
            {
                Lists.Add(new ListController());
                ListPoint++;
            }
            Lists[ListPoint].Items.Add(item);
            // CountHeight adds up item heights, 40 per title and 20 per entry, in the same units as
            // MaxHeight.
            Lists[ListPoint].CountHeight += item.Height;
        }
        public void Clear()
        {
            ListPoint = 0;
            // Clear and Add each raise CollectionChanged, and the fresh column means the container
            // is not left without a column.
            Lists.Clear();
            Lists.Add(new ListController());
        }
        /// <summary>
        /// One column: its items and their summed height, measured against a 600 limit.
        /// </summary>
        public class ListController
        {
            public int CountHeight { get; set; }
            public List<KeyItemBase> Items { get; set; }
            public int MaxHeight = 600;
            public bool filled = false;
            public ListController()
            {
                CountHeight = 0;
                Items = new List<KeyItemBase>();
            }
        }

        public class KeyItemBase
        {
            public virtual int Kind { get; set; }
            public virtual int Height { get; set; }
            public KeyItemBase()
            {

            }
        }

        public class KeyItemTitle : KeyItemBase
        {
            public override int Kind { get; set; }
            public override int Height { get; set; }
            public string Classification { get; set; }
            public KeyItemTitle(string classification)
            {
                this.Classification = classification;
                this.Kind = 0;
                this.Height = 40;
            }

        }

        public class KeyItemContent : KeyItemBase
        {
            public override int Kind { get; set; }
            public override int Height { get; set; }
            public string Key { get; set; }
            public string Detail { get; set; }
            public KeyItemContent(string key, string detail)
            {
                this.Kind = 1;
                this.Height = 20;
                this.Key = key;
                this.Detail = detail;
            }
        }
    }
}
