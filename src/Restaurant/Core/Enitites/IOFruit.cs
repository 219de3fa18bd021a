/*
 * A plain IObject whose only behaviour is taking id 4.
 */
using UnityEngine;

namespace Restaurant.Core.Enitites
{
    public class IOFruit : IObject
    {
        public override void Init()
        {
            id = 4;
        }
    }
}
