/*
 * Builds the work tasks page in code. The task and busy templates go into the page resources and
 * are wrapped in a selector that the collection view uses as its item template. The method also
 * attaches a search handler and a sort toolbar item. The layout is a two-row grid with the task
 * list above a three-button command bar. Colors come from resources through GetStaticResource, and
 * icons come from glyph strings through CreateIcon.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
    public partial class WorkTasksPage : ContentPage
    {
        /// <summary>
        /// Builds the page in code. Both templates must be added to Resources before the selector,
        /// which reads them back by key.
        /// </summary>
        private void InitializeComponent()
        {
            c_workTasksPage = this;

            BackgroundColor = (Color)GetStaticResource("LightBackGroundColor");
            Visual = VisualMarker.Material;
            Title = "Work Tasks";
            Appearing += OnAppearing;

            var taskTemplate = new DataTemplate(LoadTaskTemplate);
            Resources.Add("TaskTemplate", taskTemplate);

            var busyTemplate = new DataTemplate(LoadBusyTemplate);
            Resources.Add("BusyTemplate", busyTemplate);

            var taskTemplateSelector = new TaskDataTemplateSelector
            {
                TaskTemplate = (DataTemplate)GetStaticResource("TaskTemplate"),
                BusyTemplate = (DataTemplate)GetStaticResource("BusyTemplate")
            };
            Resources.Add("TaskTemplateSelector", taskTemplateSelector);

            Color searchColor = Device.RuntimePlatform == Device.Android
                ? Color.FromRgb(46, 49, 96)
                : Device.RuntimePlatform == Device.iOS
                    ? Color.FromRgb(237, 237, 237)
                    : Color.Default;

            var searchHandler = new WorkTaskSearchHander
            {
                Placeholder = "Search Work Order",
                ShowsResults = false,
                DisplayMemberName = "Description",
                TextColor = searchColor,
                PlaceholderColor = searchColor
            };
            searchHandler.QueryConfirmed += OnSeachByWONumber;
            Shell.SetSearchHandler(this, searchHandler);

            var sortItem = new ToolbarItem
            {
                IconImageSource = CreateIcon("\uDB81\uDCBA")
            };
            sortItem.Clicked += OnSort;
            ToolbarItems.Add(sortItem);

            var rootGrid = new Grid();
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
            rootGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            var tasks = new CollectionView
            {
                ItemTemplate = (DataTemplate)GetStaticResource("TaskTemplateSelector"),
                VerticalScrollBarVisibility = ScrollBarVisibility.Always,
                ItemsLayout = new LinearItemsLayout(ItemsLayoutOrientation.Vertical) { ItemSpacing = 5 }
            };
            Grid.SetRow(tasks, 0);
            c_tasks = tasks;
            rootGrid.Children.Add(tasks);

            var buttonGrid = new Grid
            {
                Margin = new Thickness(0),
                BackgroundColor = Color.White,
                Padding = new Thickness(5)
            };
            Grid.SetRow(buttonGrid, 1);
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            buttonGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });

            buttonGrid.Children.Add(CreateCommandButton(0, "My WO", "\uDB80\uDC04", "ButtonColor", MyTaskClicked));
            buttonGrid.Children.Add(CreateCommandButton(1, "Team", "\uDB80\uDC0E", "SuccessButtonColor", TeamTaskClicked));
            buttonGrid.Children.Add(CreateCommandButton(2, "More", "\uDB81\uDD4F", "InfoButtonColor", OnMore));

            rootGrid.Children.Add(buttonGrid);

            Content = rootGrid;
        }

        /// <summary>
        /// Each call makes a new button for the given column of the bar. colorKey must name a Color
        /// resource, or the lookup or the cast throws.
        /// </summary>
        private Button CreateCommandButton(int column, string text, string glyph, string colorKey, System.EventHandler clicked)
        {
            var button = new Button
            {
                VerticalOptions = LayoutOptions.Center,
                HeightRequest = 36,
                Margin = new Thickness(4),
                Text = text,
                ImageSource = CreateIcon(glyph),
                BackgroundColor = (Color)GetStaticResource(colorKey),
                FontSize = 10
            };
            Grid.SetColumn(button, column);
            button.Clicked += clicked;
            return button;
        }

        /// <summary>
        /// Toolbar and bar buttons share these settings, so every icon is white at size 24.
        /// </summary>
        private static ImageSource CreateIcon(string glyph)
        {
            IMarkupExtension<ImageSource> icon = new MdIconExtension
            {
                Glyph = glyph,
                Color = Color.White,
                Size = 24
            };
            // No service provider is passed, so the extension must not depend on one.
            return icon.ProvideValue(null);
        }

        /// <summary>
        /// Looks in the page's own resources first, so templates and the selector added in
        /// InitializeComponent resolve locally; other keys fall back to the application dictionary,
        /// whose indexer throws if the key is missing there too.
        /// </summary>
        private object GetStaticResource(string key)
        {
            if (Resources.TryGetValue(key, out var value))
                return value;
            return Application.Current.Resources[key];
        }
    }
}
