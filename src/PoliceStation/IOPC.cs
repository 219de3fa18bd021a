using PoliceStation.Core.Enitites;
using UnityEngine;

namespace PoliceStation
{
    /// <summary>
    /// A sprite-change object that supplies its own sound. DifferenSound loads the PC on/off clip
    /// from Resources on every call and returns it.
    /// </summary>
    public class IOPC : IOSpriteChange
	{
        AudioClip lightTap;
        public override AudioClip DifferenSound()
        {
           lightTap = Resources.Load<AudioClip>("Audio/pc on and off");
           return lightTap;
        }

    }
}
