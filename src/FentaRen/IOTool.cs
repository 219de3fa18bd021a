/*
 * An IOSimpleDegree whose id is set to 23 after the base Init.
 */
using FentaRen.Core.Enitites;

namespace FentaRen
{
	public class IOTool : IOSimpleDegree
	{

		public override void Init()
		{
			base.Init();
			id = 23;
		}

		
	}
}
