/*
 * Models a small table that behaves as a chair and also accepts cups. It counts as occupied when
 * any direct child has an IObject. ReleaseObjects drops every character child two units below the
 * table, unparents it and releases it. OnChildRemoved keeps the list of children in step with the
 * children that leave.
 */
using SuperMarket.Core.Enitites;
using SuperMarket.Core.Enitites.Character;
using System.Collections.Generic;
using UnityEngine;

namespace SuperMarket.Object
{
    public class IOSmallTable : IOChair
    {
        List<Transform> children;
        public override void Init()
        {
            base.Init();

            onReleaseFilter.AddInteractors((int)Character.Cup);

            children = new List<Transform>();
        }

        protected override void OnSelected()
        {
            base.OnSelected();
            MainCollider.enabled = true;
        }

        protected override bool IsOccupied()
        {
            // Only direct children are checked, not deeper descendants.
            foreach (Transform child in transform)
            {
                if (child.GetComponent<IObject>())
                    return true;
            }
            return false;
        }

        public void ReleaseObjects()
        {
            // Children are copied into the list before unparenting, because unparenting changes
            // the transform's child list while it is being iterated.
            foreach (Transform child in transform)
            {
                children.Add(child);
            }

            for (int i = 0; i < children.Count; i++)
            {
                // Children without an IOCharacter are left in place.
                IOCharacter iO = children[i].GetComponent<IOCharacter>();
                if (iO != null)
                {
                    // The two-argument Vector3 constructor sets z to 0.
                    iO.Position = new Vector3(Position.x, Position.y - 2);
                    iO.SetParent(null, null);
                    iO.OnReleased();
                }
            }
        }

        public override void OnChildRemoved(IEntity child)
        {
            IObject io = null;
            if (child)
            {
                io = child as IObject;
            }
            // Children that are not IObjects leave the list unchanged.
            if (io)
                children.Remove(io.transform);
        }
    }
}
