namespace Ascetic.UI
{
    public class RectPainter : ButtonPainter
    {
        public float CornerRadius { get; set; }

        /// <summary>
        /// Kept for styles that ask for a dashed outline; the button's frame draws a solid one.
        /// </summary>
        public bool IsDashed { get; set; }

        public override void Paint(CustomButton button)
        {
            button.CornerRadius = CornerRadius;
        }
    }
}
