/*
 * Gives a view brief touch feedback: scale goes to 1.2 and opacity to 0.6 together over 125 ms,
 * then both return to 1 over another 125 ms. Senders that are not views are ignored.
 */
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace evlalin.mobile
{
    public static class AnimationHelper
    {
        public static async Task ShowTouched(this object sender)
        {
            var target = sender as View;
            if (target == null)
            {
                return;
            }
            await Task.WhenAll(
                target.ScaleTo(1.2, 125),
                target.FadeTo(0.6, 125)
            );

            await Task.WhenAll(
                target.ScaleTo(1, 125),
                target.FadeTo(1, 125)
            );
        }

    }
}
