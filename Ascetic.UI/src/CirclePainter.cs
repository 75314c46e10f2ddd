using System;

namespace Ascetic.UI
{
    public class CirclePainter : ButtonPainter
    {
        /// <summary>
        /// The radius follows the button's size, so the shape is a circle only for a square
        /// button; before the first layout the corners stay square.
        /// </summary>
        public override void Paint(CustomButton button)
        {
            button.CornerRadius = (float)Math.Max(0, Math.Min(button.Width, button.Height) / 2);
        }
    }
}
