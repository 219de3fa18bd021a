namespace FentaRen.Library
{
    /// <summary>
    /// How IObject.MoveTo travels: the curve and the progress added each frame.
    /// </summary>
    public class LerpFunction
    {
        public EasingFunction.Function function = EasingFunction.Linear;
        public float step;
    }
}
