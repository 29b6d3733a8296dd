/*
 * A Syncfusion list view that re-measures its item sizes whenever a property changes on an item
 * added to its source collection. OnPropertyChanging unhooks the collection-changed handler from
 * the outgoing source and OnPropertyChanged hooks it onto the incoming one. That handler then
 * subscribes Redesenhar to each added item's PropertyChanged.
 */
using Syncfusion.ListView.XForms;
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace GarriNix.Controles
{
    public class SELTETECListInfo : SfListView
    {
        protected override void OnPropertyChanging(string propertyName)
        {
            // This runs before ItemsSource changes, so ItemsSource is still the old collection.
            // Unhooking it here stops a replaced source from resizing this list.
            if (propertyName == ItemsSourceProperty.PropertyName && ItemsSource != null)
            {
                if (ItemsSource is INotifyCollectionChanged colecao)
                    colecao.CollectionChanged -= ItemsSourceCollectionChanged;
            }
            base.OnPropertyChanging(propertyName);
        }
        protected override void OnPropertyChanged(string propertyName = null)
        {
            base.OnPropertyChanged(propertyName);
            // Hooks the new source, so its added items trigger resizes.
            if (propertyName == ItemsSourceProperty.PropertyName && ItemsSource is INotifyCollectionChanged colecao)
                colecao.CollectionChanged += ItemsSourceCollectionChanged;
        }

        void ItemsSourceCollectionChanged(object s, NotifyCollectionChangedEventArgs e)
        {
            // The sender is the collection; the added items are the ones to watch.
            if (e.NewItems != null)
                foreach (INotifyPropertyChanged item in e.NewItems.OfType<INotifyPropertyChanged>())
                    item.PropertyChanged += Redesenhar;
        }

        void Redesenhar(object sender, PropertyChangedEventArgs e)
        {
            ForceUpdateItemSize(-1);
        }
    }
}
