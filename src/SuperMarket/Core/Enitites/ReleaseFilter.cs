using System.Collections.Generic;

namespace SuperMarket.Core.Enitites
{
    /// <summary>
    /// The ids of the entities that an object may be hovered over or released onto.
    /// </summary>
    public class ReleaseFilter
    {
        readonly HashSet<int> interactors = new HashSet<int>();

        public void AddInteractors(params int[] ids)
        {
            interactors.UnionWith(ids);
        }

        public void RemoveInteractors(params int[] ids)
        {
            interactors.ExceptWith(ids);
        }

        public bool IsMatch(int id)
        {
            return interactors.Contains(id);
        }
    }
}
