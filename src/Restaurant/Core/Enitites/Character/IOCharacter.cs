/*
 * Root object of a character puppet. It loads pick and drop sounds, switches a sit/stand body
 * through its StateManager, and forwards each update to its hand and mouth entities. Being handled
 * by interactor 9 seats it, selecting it returns it to default, and registration passes the system
 * to its hands and mouth.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Restaurant.Core.StateManagement;

namespace Restaurant.Core.Enitites.Character
{
	[RequireComponent(typeof(StateManager))]
	public class IOCharacter : IObject, StateManagerDelegate
	{
		public StateManager stateManager;
		public const int STATE_DEFAULT = 0;
		public const int STATE_SIT = 1;
		GameObject sitState, standState;
		List<IEntity> childEntities;
		
		public override void Init() 
		{
			if(!pickClip) pickClip = Resources.Load<AudioClip>("Audio/character_pick");
			if(!releasedClip) releasedClip = Resources.Load<AudioClip>("Audio/character drop");
			id = 100;
			InitBodyParts();
			stateManager = GetComponent<StateManager>();
			childrenIE =  new SortedDictionary<int, IEntity>();

			onReleaseFilter.AddInteractors(3, 5, 6, 9, 25);

			stateManager.SetState(STATE_DEFAULT);

			childEntities = new List<IEntity>();
			// Hands come first, then the mouth; a missing mouth adds null, which the check in
			// IUpdate skips.
			childEntities.AddRange(GetComponentsInChildren<IEHand>());
			childEntities.Add(GetComponentInChildren<IEMouth>());
		}

		public override void IUpdate() 
		{
			base.IUpdate();

			foreach(IEntity entity in childEntities)
			{
				if(entity) entity.IEUpdate();
			}
		}

		void InitBodyParts()
		{
			sitState = transform.Find("Body").Find("Torso").Find("Sit State").gameObject;
			standState = transform.Find("Body").Find("Torso").Find("Stand State").gameObject;
		}

		protected override void OnSelected()
		{
			base.OnSelected();

			stateManager.SetState(STATE_DEFAULT);
			Stub.LogEvent("Character_Selected", "Name", name);
		}

		/// <summary>
		/// Positions 0 and 1 line up with STATE_DEFAULT and STATE_SIT.
		/// </summary>
		public virtual string[] GetStates()
		{
			return new string[]
			{
				"Default",
				"Sitting",
				"Sleeping"
			};
		}

		public virtual System.Type GetStateType()
		{
			return typeof(IOCharacterState);
		}

		public virtual void CopyStateTo(IState toState)
		{
			
		}

		public virtual void CopyStateFrom(IState newState)
		{
			IOCharacterState state = newState as IOCharacterState;
			// Only "Default" and "Sitting" change the body; any other name, such as "Sleeping",
			// leaves the current pose.
			if(state.name == "Default")
			{
				sitState.SetActive(false);
				standState.SetActive(true);
			}
			if(state.name == "Sitting")
			{
				sitState.SetActive(true);
				standState.SetActive(false);
			}
		}

		public override bool OnHandleInteractor(IEntity intercator)
		{
			// While parented to entity 6 the character refuses every interactor.
			if(Parent && Parent.id == 6) return false;

			if(base.OnHandleInteractor(intercator))
			{
				switch (intercator.id)
				{
					// Interactor 9 seats the character; other accepted interactors leave the state
					// unchanged.
					case 9: stateManager.SetState(STATE_SIT); break;
					default: break;
				}
				return true;
			}
			
			return false;
		}

		public override void OnRegistered()
		{
			base.OnRegistered();
			var ie = GetComponentsInChildren<IEHand>();
			foreach(IEHand ieHand in ie)
			{
				ieHand.SetISystem();
			}

			GetComponentInChildren<IEMouth>()?.SetISystem();
		}

		public override bool OnTap(Vector2 worldPos, int pointerId) 
		{
			return true;
		}
	}
}
