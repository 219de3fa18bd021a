namespace SuperMarket.Object
{
    /// <summary>
    /// A spoon or fork (id 24): sprite1 lying, sprite2 standing in the cutlery stand.
    /// </summary>
    public class IOCutlery : IOSObject
    {
        public override void Init()
        {
            base.Init();
            id = 24;
        }

        public void SetStandingCutlery()
        {
            SetSprite2();
        }
    }
}
