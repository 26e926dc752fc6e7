/*
 * Builds, in code, the view tree for one work task card and binds each part to the item the card
 * shows. A header grid holds a bucket label, a severity code, a progress badge and the
 * technician's name. Below it come the store name, the location line, the problem and remark line
 * and the start and end times, with a stop button in an action row underneath. Converters, colors
 * and styles are looked up by key through FindResource, which tries root's resources before the
 * application's. Taps on the technician name and clicks on the stop button go to handlers on root.
 */
#pragma warning disable 1591
namespace evlalin.mobile {
    using global::Xamarin.Forms;
    using global::Xamarin.Forms.Xaml;


    public partial class WorkTasksPage : global::Xamarin.Forms.ContentPage {

        private sealed partial class WorkTaskTemplate {

            /// <summary>
            /// Each call builds a new, independent tree. The content stack sits in row 0 of a
            /// two-row card grid and the action row sits in row 1. That card grid goes inside a
            /// padded frame, which is wrapped in a bare grid and returned. Because every call makes
            /// fresh views, the tap and click handlers are attached once for each card created.
            /// </summary>
            internal object LoadDataTemplate() {
                var workGrid = new Grid();
                // The auto column takes the badge's width, and the rest of the width is split
                // 2:1:2 among the star columns. For example, with a width of 300 and a badge of
                // 30, the remaining 270 gives columns of 108, 54 and 108.
                workGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("2*, *, auto, 2*"));

                var bucketName = new Label { Text = "BUSY" };
                Grid.SetColumn(bucketName, 0);
                // The text is fixed, and only its color follows Severity. It uses the same
                // converter as the severity label, so both labels change color together.
                bucketName.SetBinding(Label.TextColorProperty, new Binding("Severity", converter: (IValueConverter)FindResource("SeverityColorConverter")));
                bucketName.FontSize = 16;
                bucketName.FontAttributes = FontAttributes.Bold;
                workGrid.Children.Add(bucketName);

                var severity = new Label();
                Grid.SetColumn(severity, 1);
                // The value is formatted with "d", so a Severity of 3 shows as "SEV-3".
                severity.SetBinding(Label.TextProperty, new Binding("Severity", stringFormat: "SEV-{0:d}"));
                severity.SetBinding(Label.TextColorProperty, new Binding("Severity", converter: (IValueConverter)FindResource("SeverityColorConverter")));
                severity.VerticalOptions = LayoutOptions.Center;
                workGrid.Children.Add(severity);

                // The fixed width of 30 and the corner radius of 12 make a small pill shape. Its
                // background comes from ProgressStatus, and its text stays white whatever the
                // status.
                var severityIndicator = new Frame {
                    Padding = new Thickness(4, 2),
                    HorizontalOptions = LayoutOptions.Center,
                    VerticalOptions = LayoutOptions.Center,
                    CornerRadius = 12f,
                    BorderColor = Color.Transparent,
                    WidthRequest = 30,
                    HasShadow = false
                };
                Grid.SetColumn(severityIndicator, 2);
                severityIndicator.SetBinding(VisualElement.BackgroundColorProperty, new Binding("ProgressStatus", converter: (IValueConverter)FindResource("ProgressStatusBackgroundConverter")));

                var progressStatus = new Label();
                progressStatus.SetBinding(Label.TextProperty, new Binding("ProgressStatus", converter: (IValueConverter)FindResource("ProgressStatusConverter")));
                progressStatus.HorizontalOptions = LayoutOptions.Center;
                progressStatus.VerticalOptions = LayoutOptions.Center;
                progressStatus.TextColor = Color.White;
                severityIndicator.Content = progressStatus;
                workGrid.Children.Add(severityIndicator);

                var technicianLayout = new StackLayout {
                    Orientation = StackOrientation.Horizontal,
                    HorizontalOptions = LayoutOptions.End,
                    VerticalOptions = LayoutOptions.Center
                };
                Grid.SetColumn(technicianLayout, 3);

                // The glyph is drawn with MDIconFont. It shows only while TechRequestedOwnership
                // is true, so its binding needs a value that converts to bool.
                string ownershipGlyph = "\uDB80\uDF3E";
                var techOwned = new Label { Text = ownershipGlyph };
                techOwned.SetBinding(VisualElement.IsVisibleProperty, new Binding("TechRequestedOwnership"));
                techOwned.VerticalOptions = LayoutOptions.Center;
                techOwned.FontFamily = "MDIconFont";
                techOwned.Margin = new Thickness(0);
                technicianLayout.Children.Add(techOwned);

                var technicianUserName = new Label();
                technicianUserName.SetBinding(Label.TextProperty, new Binding("TechnicianUserName"));
                technicianUserName.VerticalOptions = LayoutOptions.Center;
                // A single tap on the name calls root.OnUserTappged. The sender is the label,
                // whose binding context is the card's item.
                var tapGestureRecognizer = new TapGestureRecognizer { NumberOfTapsRequired = 1 };
                tapGestureRecognizer.Tapped += new global::System.EventHandler(root.OnUserTappged);
                technicianUserName.GestureRecognizers.Add(tapGestureRecognizer);
                technicianLayout.Children.Add(technicianUserName);
                workGrid.Children.Add(technicianLayout);

                var contentLayout = new StackLayout { Spacing = 2 };
                contentLayout.Children.Add(workGrid);

                var storeName = new Label();
                storeName.SetBinding(Label.TextProperty, new Binding("StoreName"));
                storeName.FontSize = 14;
                storeName.TextColor = (Color)FindResource("PrimaryColor");
                contentLayout.Children.Add(storeName);

                // The location line shows the city, two spaces, then the province passed through
                // ProvinceShortNameConverter.
                var citySpan = new Span();
                citySpan.SetBinding(Span.TextProperty, new Binding("City"));
                var provinceSpan = new Span();
                provinceSpan.SetBinding(Span.TextProperty, new Binding("Province", converter: (IValueConverter)FindResource("ProvinceShortNameConverter")));
                var storeLocationFormattedString = new FormattedString();
                storeLocationFormattedString.Spans.Add(citySpan);
                storeLocationFormattedString.Spans.Add(new Span { Text = "  " });
                storeLocationFormattedString.Spans.Add(provinceSpan);
                var storeLocation = new Label { FormattedText = storeLocationFormattedString };
                contentLayout.Children.Add(storeLocation);

                // The problem description, ". " and the first remark all use TextDangerColor, so
                // they read as one line. The separator still shows when either bound value is
                // empty.
                var problemSpan = new Span();
                problemSpan.SetBinding(Span.TextProperty, new Binding("ProblemDescription"));
                problemSpan.FontSize = 14;
                problemSpan.TextColor = (Color)FindResource("TextDangerColor");
                var separatorSpan = new Span { Text = ". " };
                separatorSpan.TextColor = (Color)FindResource("TextDangerColor");
                var remarkSpan = new Span();
                remarkSpan.SetBinding(Span.TextProperty, new Binding("FirstRemark"));
                remarkSpan.FontSize = 14;
                remarkSpan.TextColor = (Color)FindResource("TextDangerColor");
                var problemRemarksFormattedString = new FormattedString();
                problemRemarksFormattedString.Spans.Add(problemSpan);
                problemRemarksFormattedString.Spans.Add(separatorSpan);
                problemRemarksFormattedString.Spans.Add(remarkSpan);
                var problemDescriptionRemarks = new Label { FormattedText = problemRemarksFormattedString };
                contentLayout.Children.Add(problemDescriptionRemarks);

                var timeGrid = new Grid();
                timeGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, *"));

                var createdTimeLocal = new Label();
                Grid.SetColumn(createdTimeLocal, 0);
                // The converter runs before the string format, so the label shows "Start: "
                // followed by the converter's output. The end label below follows the same pattern
                // with EtaLocal.
                createdTimeLocal.SetBinding(Label.TextProperty, new Binding("CreatedTimeLocal", converter: (IValueConverter)FindResource("TimeDisplayConverter"), stringFormat: "Start: {0}"));
                createdTimeLocal.VerticalOptions = LayoutOptions.Center;
                timeGrid.Children.Add(createdTimeLocal);

                var expectedTimeLocal = new Label();
                Grid.SetColumn(expectedTimeLocal, 1);
                expectedTimeLocal.SetBinding(Label.TextProperty, new Binding("EtaLocal", converter: (IValueConverter)FindResource("TimeDisplayConverter"), stringFormat: "End: {0}"));
                expectedTimeLocal.VerticalOptions = LayoutOptions.Center;
                timeGrid.Children.Add(expectedTimeLocal);
                contentLayout.Children.Add(timeGrid);

                var actionGrid = new Grid();
                // Row 1 places the actions under the content stack, which stays in the default row
                // 0.
                Grid.SetRow(actionGrid, 1);
                // Six equal columns are defined, and the stop button takes the first one, aligned
                // to its start.
                actionGrid.SetValue(Grid.ColumnDefinitionsProperty, new ColumnDefinitionCollectionTypeConverter().ConvertFromInvariantString("*, *, *, *, *, *"));
                actionGrid.ColumnSpacing = 3;
                actionGrid.Margin = new Thickness(0, 2, 0, 0);

                var stopButton = new Button();
                Grid.SetColumn(stopButton, 0);
                stopButton.HorizontalOptions = LayoutOptions.Start;
                stopButton.Text = "CLR";
                stopButton.Style = (Style)FindResource("ActionButton");
                // The icon image comes from MdIconExtension. ProvideValue is called directly with
                // a null service provider, because no XAML parser is involved here.
                string stopGlyph = "\uDB80\uDDFE";
                var stopIcon = new MdIconExtension();
                stopIcon.Glyph = stopGlyph;
                stopIcon.Color = (Color)FindResource("SuccessButtonColor");
                stopIcon.Size = 24;
                stopButton.ImageSource = ((IMarkupExtension<ImageSource>)stopIcon).ProvideValue(null);
                // A click calls root.OnStop with the button as the sender, and the button's
                // binding context is the card's item.
                stopButton.Clicked += new global::System.EventHandler(root.OnStop);
                actionGrid.Children.Add(stopButton);

                var cardGrid = new Grid();
                // The star row gives the content all the spare height, while the auto row keeps
                // the actions at their natural height.
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Star });
                cardGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
                cardGrid.Children.Add(contentLayout);
                cardGrid.Children.Add(actionGrid);

                var frame = new Frame {
                    Margin = new Thickness(5),
                    Padding = new Thickness(10),
                    Content = cardGrid
                };

                var grid = new Grid();
                grid.Children.Add(frame);
                return grid;
            }

            /// <summary>
            /// Looks in root's resources first, then falls back to the application dictionary's
            /// indexer with no check. A key found in neither place therefore fails there instead of
            /// returning null. Callers cast the result directly, so a resource of the wrong type
            /// fails at the cast.
            /// </summary>
            private object FindResource(string key) {
                if (root.Resources != null && root.Resources.TryGetValue(key, out var value))
                    return value;
                return Application.Current.Resources[key];
            }
        }
    }
}
#pragma warning restore 1591
