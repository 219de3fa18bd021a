/*
 * A tap with id 26. Each tap toggles it on or off, showing the child "water" and looping the tap
 * sound while on. Turning it on fills every overlapping IOLiquidCarrier once. FillWater lets other
 * code fill an entity, but only while the tap is on.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	public class IOWaterTap: IObject,ILiquidFiller
	{
		public Color liquidColor = Color.blue;

		private GameObject watertap;

		private AudioClip clip;

		private bool isTap = false;

		public override void Init()
		{
			id = 26;
			// Throws if there is no direct child named "water".
			watertap = transform.Find("water").gameObject;
			watertap.SetActive(false);

			clip = Resources.Load<AudioClip>("Audio/tap water edited");
			// Looping makes the sound continue until the next tap calls StopSound.
			audioSource.loop = true;
		}

		public override bool OnTap(Vector2 worldPos, int pointerId)
		{
			isTap = !isTap;

			if (isTap)
			{
				PlaySound(clip, true);
			}
            else 
			{ 
				StopSound();
			}

			
			watertap.SetActive(isTap);
			// Carriers overlapping at the moment the water is turned on get one fill call each.
			foreach (var p in GetCastedInteractors())
			{
				if (isTap && p as IOLiquidCarrier)
				{
					((IOLiquidCarrier)p).FillLiquid(this, 1);
				}
			}

			return true;

		}

   

		public Color GetLiquidColor()
		{
			return liquidColor;
		}

		public IEntity GetEntity()
		{
			return this;
		}

		public void FillWater(IEntity entity)
		{
			// The entity must be an IOLiquidCarrier, or the cast throws.
			if (isTap)
				((IOLiquidCarrier)entity).FillLiquid(this, 1);
		}
	}
}
