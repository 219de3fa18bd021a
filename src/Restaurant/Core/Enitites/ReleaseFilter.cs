using System.Collections.Generic;

namespace Restaurant.Core.Enitites
{
    /// <summary>
    /// The ids of the entities that an object may be released onto.
    /// </summary>
    public class ReleaseFilter
    {
        readonly HashSet<int> interactors = new HashSet<int>();

        public void AddInteractors(params int[] ids)
        {
            interactors.UnionWith(ids);
        }

        public bool IsMatch(int id)
        {
            return interactors.Contains(id);
        }
    }
}
