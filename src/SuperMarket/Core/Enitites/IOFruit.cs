/*
 * A plain object whose Init sets only id 3.
 */
using UnityEngine;

namespace SuperMarket.Core.Enitites
{
    public class IOFruit : IObject
    {
        public override void Init()
        {
            id = 3;
        }
    }
}
