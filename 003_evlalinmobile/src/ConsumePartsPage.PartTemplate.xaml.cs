/*
 * Builds, in code, the row template for the page's list of parts. Each row is a swipe view whose
 * left swipe reveals a Delete item bound to the page's DeleteCommand, laid over a two-column grid
 * of labels bound to the row's item. Optional fields hide themselves through data triggers.
 * Colours and styles come from LookupResource, which checks the page's own resources before the
 * application's.
 */
using System.Collections.Generic;
using System.Linq;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    public partial class ConsumePartsPage : ContentPage
    {
        /// <summary>
        /// Returning false leaves the platform's default back navigation in place.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            return false;
        }

        private DataTemplate CreatePartItemTemplate()
        {
            // The factory runs once for each row it realises, so every row gets its own swipe
            // item, grid and labels.
            return new DataTemplate(() =>
            {
                var deleteItem = new SwipeItem
                {
                    Text = "Delete",
                    IconImageSource = ((IMarkupExtension<ImageSource>)new MdIconExtension
                    {
                        Glyph = "\uDB80\uDDB4",
                        Color = (Color)LookupResource("ButtonColor"),
                        Size = 24d
                    }).ProvideValue(null),
                    BackgroundColor = (Color)LookupResource("SwipeItemDelete")
                };
                // The command comes from c_consumePage rather than from the row's binding context,
                // while the "." parameter passes the row's own item, so the command receives the
                // part to delete.
                deleteItem.SetBinding(MenuItem.CommandProperty, new Binding("DeleteCommand", source: c_consumePage));
                deleteItem.SetBinding(MenuItem.CommandParameterProperty, new Binding("."));

                var grid = new Grid { RowSpacing = 2d };
                // With the 1:3 star split, a 400-unit-wide row gives about 100 units to the action
                // column and 300 to the details, less column spacing.
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
                for (int row = 0; row < 5; row++)
                {
                    grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                }

                // No row is set, so the label sits in row 0.
                var actionLabel = new Label();
                Grid.SetColumn(actionLabel, 0);
                actionLabel.SetBinding(Label.TextProperty, new Binding("ActionType"));
                grid.Children.Add(actionLabel);

                var itemNameLabel = new Label();
                Grid.SetColumn(itemNameLabel, 1);
                itemNameLabel.SetBinding(Label.TextProperty, new Binding("ItemName"));
                grid.Children.Add(itemNameLabel);

                var quantityLabel = new Label();
                Grid.SetRow(quantityLabel, 1);
                Grid.SetColumn(quantityLabel, 1);
                // A Quantity of 3 shows as "Qty: 3".
                quantityLabel.SetBinding(Label.TextProperty, new Binding("Quantity", stringFormat: "Qty: {0}"));
                grid.Children.Add(quantityLabel);

                var serialLabel = new Label();
                Grid.SetRow(serialLabel, 2);
                Grid.SetColumn(serialLabel, 1);
                serialLabel.SetBinding(Label.TextProperty, new Binding("SerialNumber", stringFormat: "SN: {0}"));
                HideWhenEmpty(serialLabel, "SerialNumber");
                grid.Children.Add(serialLabel);

                var defectLabel = new Label();
                Grid.SetRow(defectLabel, 3);
                Grid.SetColumn(defectLabel, 1);
                defectLabel.SetBinding(Label.TextProperty, new Binding("Defect"));
                HideWhenEmpty(defectLabel, "Defect");
                grid.Children.Add(defectLabel);

                var urgencyLabel = new Label();
                Grid.SetRow(urgencyLabel, 4);
                Grid.SetColumn(urgencyLabel, 1);
                urgencyLabel.SetBinding(Label.TextProperty, new Binding("Urgency", stringFormat: "Urgency: {0}"));
                HideWhenEmpty(urgencyLabel, "Urgency");
                grid.Children.Add(urgencyLabel);

                var swipeIndicator = new BoxView
                {
                    Margin = new Thickness(0d, 20d),
                    Style = (Style)LookupResource("SwipeIndicator")
                };
                // The indicator stays in column 0 and spans all five rows, so it shares the action
                // label's column. Its 20-unit vertical margin keeps it off the row's top and
                // bottom edges.
                Grid.SetRowSpan(swipeIndicator, 5);
                grid.Children.Add(swipeIndicator);

                var swipeView = new SwipeView();
                swipeView.LeftItems.Add(deleteItem);
                swipeView.Content = grid;
                return swipeView;
            });
        }

        private static void HideWhenEmpty(Label label, string path)
        {
            // The trigger matches only when the bound value equals the empty string. It then sets
            // IsVisible to false, and the label shows again once the value changes to something
            // that no longer matches.
            var trigger = new DataTrigger(typeof(Label))
            {
                Binding = new Binding(path),
                Value = ""
            };
            trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
            label.Triggers.Add(trigger);
        }

        private object LookupResource(string key)
        {
            // The page's Resources is checked for null before the lookup. A key missing there
            // falls through to the application dictionary, whose indexer throws
            // KeyNotFoundException if the key is absent there too. Callers cast the result
            // directly, so a resource of the wrong type throws while the row is built.
            if (Resources != null && Resources.TryGetValue(key, out object value))
            {
                return value;
            }
            return Application.Current.Resources[key];
        }
    }
}
