/*
 * Implements the draggable character object that owns the body parts and a sit or stand pose. Init
 * loads default clips, finds the sitting and standing torso parts, sets the default state, and
 * collects the hands and mouth. IUpdate then updates them every tick after the base update.
 * StateManager applies named states through CopyStateFrom, which switches between the two torso
 * parts. Interactors are accepted through the base class, and an interactor with id 9 makes the
 * character sit.
 */
using System;
using System.Collections.Generic;
using PoliceStation.Core.StateManagement;
using UnityEngine;


namespace PoliceStation.Core.Enitites.Character
{
    [RequireComponent(typeof(StateManager))]
    public class IOCharacter : IObject, StateManagerDelegate
    {
        public StateManager stateManager;

        public const int STATE_DEFAULT = 0;
        public const int STATE_SIT = 1;

        private GameObject sitState;
        private GameObject standState;

        /// <summary>
        /// Holds the hands first, then the mouth. The mouth entry is null if there is no IEMouth,
        /// and IUpdate skips it.
        /// </summary>
        private List<IEntity> childEntities;

        
        public override void Init()
        {
            if (!pickClip)
            {
                pickClip = Resources.Load<AudioClip>("Audio/character_pick");
            }

            if (!releasedClip)
            {
                releasedClip = Resources.Load<AudioClip>("Audio/character drop");
            }
            id = 100;

            InitBodyParts();

            stateManager = GetComponent<StateManager>();
            childrenIE = new SortedDictionary<int, IEntity>();

            onReleaseFilter.AddInteractors(new int[] { 3, 5, 6, 9, 25 });

            stateManager.SetState(STATE_DEFAULT);

            childEntities = new List<IEntity>();
            childEntities.AddRange(GetComponentsInChildren<IEHand>());
            childEntities.Add(GetComponentInChildren<IEMouth>());
        }


        public override void IUpdate()
        {

            base.IUpdate();

            // The hands and mouth are updated only from here, so they update only while the
            // character does.
            foreach (IEntity entity in childEntities)
            {
                if (entity)
                {
                    entity.IEUpdate();
                }
            }
        }


        private void InitBodyParts()
        {
            sitState = transform.Find("Body").Find("Torso").Find("Sit State").gameObject;
            standState = transform.Find("Body").Find("Torso").Find("Stand State").gameObject;
        }

        /// <summary>
        /// Selecting a character always puts it back in the default standing state.
        /// </summary>
        protected override void OnSelected()
        {
            base.OnSelected();
            stateManager.SetState(STATE_DEFAULT);
            Stub.LogEvent("Character_Selected", "Name", name);
        }

        /// <summary>
        /// These names must match the strings that CopyStateFrom compares.
        /// </summary>
        public virtual string[] GetStates()
        {
            return new string[] { "Default", "Sitting", "Sleeping" };
        }

        public virtual Type GetStateType()
        {
            return typeof(IOCharacterState);
        }

        public virtual void CopyStateTo(IState toState)
        {
            return;
        }

        public virtual void CopyStateFrom(IState newState)
        {
            IOCharacterState state = newState as IOCharacterState;

            
            // "Sleeping" returns without touching either torso part, so the current pose stays
            // visible.
            if (state.name == "Default")
            {
                sitState.SetActive(false);
                standState.SetActive(true);
            }
            else if (state.name == "Sitting")
            {
                sitState.SetActive(true);
                standState.SetActive(false);
            }

            else if (state.name == "Sleeping")
            {
                return;
            }
        }

        public override bool OnHandleInteractor(IEntity intercator)
        {

            // While the parent's id is 6, every interactor is refused before the base class is
            // asked.
            if (Parent && Parent.id == 6)
            {
                return false;
            }

            if(base.OnHandleInteractor(intercator))
            {
                switch (intercator.id)
                {
                    case 9:

                        // sit on chair
                        stateManager.SetState(STATE_SIT);
                        break;
                }


                return true;
            }
            return false;
        }

        public override void OnRegistered()
        {
            base.OnRegistered();

            // Calls SetISystem() on every IEntity on this object and its children, this one
            // included.
            IEntity[] entities = GetComponentsInChildren<IEntity>();
            foreach (IEntity entity in entities) {
                entity.SetISystem();
            }
        }

        /// <summary>
        /// Returns true for every tap and does nothing else.
        /// </summary>
        public override bool OnTap(Vector2 worldPos, int pointerId) {
            return true;
        }

        public void SetStatic(bool status) {
            isStatic = status;
        }
    }
}
