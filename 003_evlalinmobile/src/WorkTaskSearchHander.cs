/*
 * Search box for work tasks. It opens a numeric keyboard and, after the base handling, raises
 * QueryConfirmed with null event args when the user submits a query. Query changes and item
 * selection get only the base behaviour.
 */
using System;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public class WorkTaskSearchHander: SearchHandler
    {
        public event EventHandler QueryConfirmed;

        public WorkTaskSearchHander()
        {
            Keyboard = Keyboard.Numeric;
        }

        protected override void OnQueryChanged(string oldValue, string newValue)
        {
            base.OnQueryChanged(oldValue, newValue);
        }

        protected override void OnQueryConfirmed()
        {
            base.OnQueryConfirmed();

            QueryConfirmed?.Invoke(this, null);
        }

        protected override void OnItemSelected(object item)
        {
            base.OnItemSelected(item);
        }

    }
}
