/*
 * Implements a selectable character whose body switches between standing and sitting by toggling
 * two child objects under Body/Torso. Init wires the state manager, the interactor filter and the
 * cached child entities, and IUpdate then forwards updates to those children. Handling a
 * CHAIRLOKIO interactor seats the character, and selecting it makes it stand again. On
 * registration, SetISystem is called on its hands, head, eyes and mouth.
 */
using System;
using System.Collections.Generic;
using SuperMarket.Core.StateManagement;
using SuperMarket.Entity;
using UnityEngine;
using Object = UnityEngine.Object;

namespace SuperMarket.Core.Enitites.Character
{
    [RequireComponent(typeof(StateManager))]
    public class IOCharacter : IObject, StateManagerDelegate
    {
        /// <summary>
        /// State indices given to stateManager.SetState: STATE_DEFAULT in Init and OnSelected, and
        /// STATE_SIT when a CHAIRLOKIO interactor is handled.
        /// </summary>
        public const int STATE_DEFAULT = 0;
        public const int STATE_SIT = 1;

        public StateManager stateManager;
        private GameObject sitState, standState;

        private List<IEntity> childEntities;

        public override void Init()
        {
            id = (int)EntitiesID.CHARACTER;
            // Runs first, so the Sit State and Stand State objects that CopyStateFrom toggles are
            // found before any state is set.
            InitBodyParts();

            stateManager = GetComponent<StateManager>();
            childrenIE = new SortedDictionary<int, IEntity>();
            onReleaseFilter.AddInteractors(new int[]
                {(int) KitchenTool.PAN, (int) EntitiesID.YOGURT, (int) KitchenTool.BOARD, (int) EntitiesID.SHOP_TROLLEY,
                    (int) EntitiesID.CHAIRLOKIO, (int) EntitiesID.CHAIRLOKISHOP});

            stateManager.SetState(STATE_DEFAULT);

            childEntities = new List<IEntity>();
            // GetComponentsInChildren also returns components on this GameObject itself, so the
            // list includes any IEntity here as well.
            childEntities.AddRange(GetComponentsInChildren<IEntity>());

            pickClip = Resources.Load<AudioClip>("Audio/character pick up");
        }


        public override void IUpdate()
        {
            base.IUpdate();

            foreach (IEntity child in childEntities)
            {
                // Unity's overloaded null check skips children destroyed after Init.
                if (child) child.IEUpdate();
            }
        }

        void InitBodyParts()
        {
            // Transform.Find returns null for a missing child, so a hierarchy lacking
            // Body/Torso/Sit State or Stand State throws here.
            sitState = transform.Find("Body").Find("Torso").Find("Sit State").gameObject;
            standState = transform.Find("Body").Find("Torso").Find("Stand State").gameObject;
        }

        protected override void OnSelected()
        {
            base.OnSelected();
            // Picking a character up always returns it to the default, standing state.
            stateManager.SetState(STATE_DEFAULT);
            PlayPickSound();

            Stub.LogEvent(transform.name + " Selected");
        }

        #region State Management

        public virtual string[] GetStates()
        {
            return new[] { "Default", "Sitting", "Sleeping" };
        }

        public virtual Type GetStateType()
        {
            return typeof(IOCharacterState);
        }

        public virtual void CopyStateTo(IState toState)
        {
        }

        public virtual void CopyStateFrom(IState newState)
        {
            IOCharacterState state = newState as IOCharacterState;

            // Only Default and Sitting change the body; any other name, such as Sleeping from
            // GetStates, leaves both objects as they were.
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
        }

        #endregion


        public override bool OnHandleInteractor(IEntity intercator)
        {
            // While parented to a CHAIRLOKISHOP object, the character refuses every interactor
            // before the base check runs.
            if (Parent && Parent.id == (int)EntitiesID.CHAIRLOKISHOP)
            {
                return false;
            }

            if (base.OnHandleInteractor(intercator))
            {
                int id = intercator.id;

                // Only a CHAIRLOKIO interactor seats the character; other accepted interactors
                // return true without changing state.
                if (id == (int)EntitiesID.CHAIRLOKIO)
                {
                    stateManager.SetState(STATE_SIT);
                }
                return true;
            }

            return false;
        }

        public override void OnRegistered()
        {
            base.OnRegistered();

            // Every hand gets SetISystem, while head, eyes and mouth are single lookups that may
            // be absent, hence the checks.
            IEHand[] hands = GetComponentsInChildren<IEHand>();
            IEHead head = GetComponentInChildren<IEHead>();
            IECharacterEyes eyes = GetComponentInChildren<IECharacterEyes>();
            IECharacterMouth mouth = GetComponentInChildren<IECharacterMouth>();

            foreach (IEHand hand in hands)
            {
                hand.SetISystem();
            }

            if (head)
            {
                head.SetISystem();
            }

            if (eyes)
            {
                eyes.SetISystem();
            }

            if (mouth)
            {
                mouth.SetISystem();
            }
        }
    }
}
