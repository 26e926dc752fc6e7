/*
 * Builds, entirely in code, the view for one remark item and returns it inside a grid. The view is
 * a framed card whose background comes from a converter over two properties, a header with the
 * remark text, an asterisk marker and an underlined file name, and a footer with user name and
 * formatted time. Converters are fetched by key through FindResource, which searches parentValues
 * in order and then falls back to application resources. The file tap command comes from the
 * element that FindByName locates through name scopes, while every other binding path resolves
 * against the item's binding context.
 */
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace evlalin.mobile
{
    public partial class WorkTaskDetailPage : ContentPage
    {
        sealed partial class te
        {
            internal object LoadDataTemplate()
            {
                // The converter receives RemarkType and ManagerReviewRequested in the order the
                // Bindings are added below; if the resource is missing, FindResource returns null
                // and Converter is left null.
                var remarkColor = new MultiBinding
                {
                    Converter = (IMultiValueConverter)FindResource("RemarkColorConverter"),
                };
                remarkColor.Bindings.Add(new Binding("RemarkType"));
                remarkColor.Bindings.Add(new Binding("ManagerReviewRequested"));

                var frame = new Frame
                {
                    Padding = new Thickness(5, 3),
                    Margin = new Thickness(3, 0),
                    HasShadow = false,
                };
                frame.SetBinding(VisualElement.BackgroundColorProperty, remarkColor);

                var header = new Grid
                {
                    ColumnDefinitions =
                    {
                        new ColumnDefinition { Width = GridLength.Auto },
                        new ColumnDefinition { Width = GridLength.Auto },
                    },
                };

                var contentLabel = new Label();
                Grid.SetColumn(contentLabel, 0);
                contentLabel.SetBinding(Label.TextProperty, "Content");
                header.Children.Add(contentLabel);

                // Shares column 0 with the content label because no column is set, and
                // TranslationX of -8 shifts it left past the label's edge; it shows only while
                // IsImportant is true.
                var importantLabel = new Label
                {
                    Text = "*",
                    Background = new SolidColorBrush(Color.White),
                    TextColor = Color.Red,
                    VerticalOptions = LayoutOptions.Start,
                    HorizontalOptions = LayoutOptions.Start,
                    TranslationX = -8,
                };
                importantLabel.SetBinding(VisualElement.IsVisibleProperty, "IsImportant");
                header.Children.Add(importantLabel);

                var fileLabel = new Label
                {
                    TextDecorations = TextDecorations.Underline,
                };
                Grid.SetColumn(fileLabel, 1);
                fileLabel.SetBinding(Label.TextProperty, "FileName");

                var viewTap = new TapGestureRecognizer();
                // The command comes from the element named c_detailPage rather than from the item,
                // while the parameter "." passes the item itself, so the handler receives the
                // remark whose file was tapped.
                viewTap.SetBinding(TapGestureRecognizer.CommandProperty, new Binding("ViewCommand", source: FindByName("c_detailPage")));
                viewTap.SetBinding(TapGestureRecognizer.CommandParameterProperty, ".");
                fileLabel.GestureRecognizers.Add(viewTap);

                // Hides the file label only when FileName equals the empty string, so a remark
                // without a file shows no underlined text in column 1.
                var noFileTrigger = new DataTrigger(typeof(Label))
                {
                    Binding = new Binding("FileName"),
                    Value = "",
                };
                noFileTrigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
                fileLabel.Triggers.Add(noFileTrigger);
                header.Children.Add(fileLabel);

                // Two auto-height rows with zero spacing put the user name directly above the
                // time, both right-aligned at font size 10.
                var footer = new Grid
                {
                    RowSpacing = 0,
                    RowDefinitions =
                    {
                        new RowDefinition { Height = GridLength.Auto },
                        new RowDefinition { Height = GridLength.Auto },
                    },
                };

                var userLabel = new Label
                {
                    HorizontalOptions = LayoutOptions.End,
                    FontSize = 10,
                    Margin = 0,
                    Padding = 0,
                };
                Grid.SetRow(userLabel, 0);
                userLabel.SetBinding(Label.TextProperty, "UserName");
                footer.Children.Add(userLabel);

                var timeLabel = new Label
                {
                    Margin = 0,
                    Padding = 0,
                    HorizontalOptions = LayoutOptions.End,
                    FontSize = 10,
                };
                Grid.SetRow(timeLabel, 1);
                // TimeLocal is passed through the TimeDisplayConverter resource before it is
                // shown; a missing resource leaves the binding without a converter.
                timeLabel.SetBinding(Label.TextProperty, new Binding("TimeLocal", converter: (IValueConverter)FindResource("TimeDisplayConverter")));
                footer.Children.Add(timeLabel);

                var stack = new StackLayout
                {
                    Spacing = 2,
                    Margin = 6,
                };
                stack.Children.Add(header);
                stack.Children.Add(footer);

                frame.Content = stack;

                var root = new Grid();
                root.Children.Add(frame);
                return root;
            }

            /// <summary>
            /// Returns the first resource with this key found on any VisualElement in parentValues,
            /// in enumeration order, before trying Application.Current; other values are skipped,
            /// and null comes back when nothing matches or there is no current application.
            /// </summary>
            object FindResource(string key)
            {
                foreach (var value in parentValues)
                {
                    if (value is VisualElement element && element.Resources.TryGetValue(key, out var resource))
                        return resource;
                }
                if (Application.Current != null && Application.Current.Resources.TryGetValue(key, out var appResource))
                    return appResource;
                return null;
            }

            /// <summary>
            /// Returns the first non-null match from the name scope of each bindable object in
            /// parentValues, in order; objects without a name scope are passed over through the
            /// null-conditional call, and null means no match anywhere.
            /// </summary>
            object FindByName(string name)
            {
                foreach (var value in parentValues)
                {
                    if (value is BindableObject bindable)
                    {
                        var scope = NameScope.GetNameScope(bindable);
                        var found = scope?.FindByName(name);
                        if (found != null)
                            return found;
                    }
                }
                return null;
            }
        }
    }
}
