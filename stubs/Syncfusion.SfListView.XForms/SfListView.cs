// Stand-in for Syncfusion.SfListView.XForms (not served): a list that hands its items on to
// Xamarin.Forms' BindableLayout, which makes an item view from ItemTemplate for each item of
// ItemsSource and follows the collection's changes.
using System.Collections;
using Xamarin.Forms;

namespace Syncfusion.ListView.XForms
{
    public enum AutoFitMode { None, Height }
    public enum SelectionMode { None, Single, Multiple }

    public class ListViewItem : ContentView { }

    public class SfListView : StackLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IEnumerable), typeof(SfListView),
            propertyChanged: (bindable, oldvalue, newvalue) => BindableLayout.SetItemsSource(bindable, (IEnumerable)newvalue));

        public IEnumerable ItemsSource { get { return (IEnumerable)GetValue(ItemsSourceProperty); } set { SetValue(ItemsSourceProperty, value); } }
        public DataTemplate ItemTemplate { get { return BindableLayout.GetItemTemplate(this); } set { BindableLayout.SetItemTemplate(this, value); } }
        public double ItemSpacing { get { return Spacing; } set { Spacing = value; } }
        public AutoFitMode AutoFitMode { get; set; }
        public SelectionMode SelectionMode { get; set; }
        public bool IsScrollBarVisible { get; set; }

        /// <summary>
        /// Lays the items out again; the index is not needed since every item is measured anew.
        /// </summary>
        public void ForceUpdateItemSize(int index) => ForceLayout();
    }
}
