/*
 * A liquid source: the entity whose overlap a carrier checks, and the color it pours.
 */
using FentaRen.Core.Enitites;
using UnityEngine;

namespace FentaRen
{
	public interface ILiquidFiller
	{
		IEntity GetEntity();

		Color GetLiquidColor();
	}
}
