namespace Ascetic.UI
{
    /// <summary>
    /// Gives a CustomButton its shape. One painter may be shared by many buttons through a style,
    /// so a painter keeps no state of its own button.
    /// </summary>
    public abstract class ButtonPainter
    {
        public abstract void Paint(CustomButton button);
    }
}
