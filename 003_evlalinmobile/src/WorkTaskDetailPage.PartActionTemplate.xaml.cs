/*
 * Builds the row layout for a work item: each item becomes a two-column grid with a short label on
 * the left and the item's details stacked on the right. The grid has five rows, one per detail.
 * The serial number, defect and urgency lines each get a trigger that hides them when their bound
 * text is empty.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace evlalin.mobile
{
	public partial class WorkTaskDetailPage : ContentPage
	{
		private static DataTemplate CreateWorkItemTemplate()
		{
			// The lambda runs once per displayed item, so every item gets its own grid, labels and
			// trigger instances.
			return new DataTemplate(() =>
			{
				var grid = new Grid { RowSpacing = 2 };
				// Star widths 1 and 3 give the action type a quarter of the row's width and the
				// details the other three quarters.
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
				grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(3, GridUnitType.Star) });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var actionTypeLabel = new Label();
				Grid.SetColumn(actionTypeLabel, 0);
				actionTypeLabel.SetBinding(Label.TextProperty, "ActionType");
				grid.Children.Add(actionTypeLabel);

				// No row is set, so the name sits in row 0 beside the action type.
				var itemNameLabel = new Label();
				Grid.SetColumn(itemNameLabel, 1);
				itemNameLabel.SetBinding(Label.TextProperty, "ItemName");
				grid.Children.Add(itemNameLabel);

				// Quantity has no hide trigger, so its "Qty:" line always shows.
				var quantityLabel = new Label();
				Grid.SetRow(quantityLabel, 1);
				Grid.SetColumn(quantityLabel, 1);
				quantityLabel.SetBinding(Label.TextProperty, "Quantity", stringFormat: "Qty: {0}");
				grid.Children.Add(quantityLabel);

				var serialNumberLabel = new Label();
				Grid.SetRow(serialNumberLabel, 2);
				Grid.SetColumn(serialNumberLabel, 1);
				serialNumberLabel.SetBinding(Label.TextProperty, "SerialNumber", stringFormat: "SN: {0}");
				serialNumberLabel.Triggers.Add(CreateHideWhenEmptyTrigger("SerialNumber"));
				grid.Children.Add(serialNumberLabel);

				var defectLabel = new Label();
				Grid.SetRow(defectLabel, 3);
				Grid.SetColumn(defectLabel, 1);
				defectLabel.SetBinding(Label.TextProperty, "Defect");
				defectLabel.Triggers.Add(CreateHideWhenEmptyTrigger("Defect"));
				grid.Children.Add(defectLabel);

				var urgencyLabel = new Label();
				Grid.SetRow(urgencyLabel, 4);
				Grid.SetColumn(urgencyLabel, 1);
				urgencyLabel.SetBinding(Label.TextProperty, "Urgency", stringFormat: "Urgency: {0}");
				urgencyLabel.Triggers.Add(CreateHideWhenEmptyTrigger("Urgency"));
				grid.Children.Add(urgencyLabel);

				return grid;
			});
		}

		/// <summary>
		/// The path is bound against the label's binding context, which is the item itself.
		/// </summary>
		private static DataTrigger CreateHideWhenEmptyTrigger(string path)
		{
			var trigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding(path),
				Value = ""
			};
			// The setter only applies while the value matches, so the label reappears once the
			// text is non-empty.
			trigger.Setters.Add(new Setter { Property = VisualElement.IsVisibleProperty, Value = false });
			return trigger;
		}
	}
}
