/*
 * Binding source for the main window: the shortcut columns and the name of the application they
 * belong to. HandleKeyShort rebuilds the columns from the subscription data held by its
 * UtilCenter.
 */
using ShortCutHelper.Util;
using System.Linq;

namespace ShortCutHelper
{
    public class MainWindowDataContext : System.ComponentModel.INotifyPropertyChanged
    {
        public UtilCenter? Ucenter { get; set; }
        private string? targetName;
        public string TargetName
        {
            get { return targetName!; }
            set
            {
                targetName = value;
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(TargetName)));
                }
            }
        }
        public ListContainer? LContainer { get; set; }
        public event System.ComponentModel.PropertyChangedEventHandler? PropertyChanged;

        public MainWindowDataContext()
        {
            Ucenter = new UtilCenter();
            LContainer = new ListContainer();
            TargetName = "";
        }


        /// <summary>
        /// Matching is a case-insensitive substring search for each app name in the foreground
        /// window's title. For example, the name "word" matches "Report - Word". The first matching
        /// app in subscription order wins.
        /// </summary>
        public void HandleKeyShort()
        {
            // Clearing first keeps columns from a previous rebuild out of the new list.
            LContainer!.Clear();
            var windowTitle = UtilCenter.GetWindowTitle();
            var shortCuts = Ucenter!.Jmanager!.Djson!.Apps!.Where(app => windowTitle.ToLower().Contains(app.Name!.ToLower()));
            if (shortCuts.Any())
            {
                TargetName = shortCuts.First().Name;

                // Each classification adds a title item followed by one content item per key, so
                // AddItem sees them in display order.
                shortCuts.First().Appkeys!.ForEach(Alist =>
                {
                    LContainer.AddItem(new ListContainer.KeyItemTitle(Alist.Classification!));
                    Alist.Keys!.ForEach(Kstruct =>
                    {
                        LContainer.AddItem(new ListContainer.KeyItemContent(Kstruct.Key!, Kstruct.Detail!));
                    });
                });
            }
            else
            {
                // When no app matched, the subscription's default set is shown under a fixed
                // label.
                TargetName = "默认";
                Ucenter.Jmanager.Djson.Default!.Appkeys!.ForEach(AList =>
                {
                    LContainer.AddItem(new ListContainer.KeyItemTitle(AList.Classification!));
                    AList.Keys!.ForEach(KStruct =>
                    {
                        LContainer!.AddItem(new ListContainer.KeyItemContent(KStruct.Key!, KStruct.Detail!));
                    });
                });
            }
        }

    }
}
