/*
 * Passes Vuforia tracking-state callbacks on to inspector UnityEvents and C# events. Start finds
 * the TrackableBehaviour on the same GameObject and registers this handler with it, and OnDestroy
 * unregisters it. On each state change the handler stores the previous and new status and logs the
 * behaviour's name and current status. It then reports DETECTED, TRACKED or EXTENDED_TRACKED as
 * found and every other status as lost.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using Vuforia;

namespace Renlelor.Common
{
	public class MyVuforiaTrackableEventHandler : MonoBehaviour, ITrackableEventHandler
	{
		public UnityEvent VuforiaTrackingFound;
		public UnityEvent VuforiaTrackingLost;

		#region PROTECTED_MEMBER_VARIABLES

		protected TrackableBehaviour mTrackableBehaviour;
		/// <summary>
		/// Protected and written on every callback, but never read in this class.
		/// </summary>
		protected TrackableBehaviour.Status m_PreviousStatus;
		protected TrackableBehaviour.Status m_NewStatus;

		public event EventHandler<TrackableBehaviour> TrackingFound;
		public event EventHandler<TrackableBehaviour> TrackingLost;

		#endregion // PROTECTED_MEMBER_VARIABLES

		#region UNITY_MONOBEHAVIOUR_METHODS

		protected virtual void Start()
		{
			mTrackableBehaviour = GetComponent<TrackableBehaviour>();
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.RegisterTrackableEventHandler(this);
			}
		}

		protected virtual void OnDestroy()
		{
			if (mTrackableBehaviour)
			{
				mTrackableBehaviour.UnregisterTrackableEventHandler(this);
			}
		}
		#endregion // UNITY_MONOBEHAVIOUR_METHODS

		#region PUBLIC_METHODS

		/// <summary>
		/// Implementation of the ITrackableEventHandler function called when the
		/// tracking state changes.
		/// </summary>
		public void OnTrackableStateChanged(
				TrackableBehaviour.Status previousStatus,
				TrackableBehaviour.Status newStatus)
		{
			m_PreviousStatus = previousStatus;
			m_NewStatus = newStatus;

			Debug.Log("Trackable " + mTrackableBehaviour.TrackableName +
				   " " + mTrackableBehaviour.CurrentStatus +
				   " -- " + mTrackableBehaviour.CurrentStatusInfo);

			if (newStatus == TrackableBehaviour.Status.DETECTED ||
			  newStatus == TrackableBehaviour.Status.TRACKED ||
			  newStatus == TrackableBehaviour.Status.EXTENDED_TRACKED)
			{
				OnTrackingFound(newStatus);
			}
			else if (previousStatus == TrackableBehaviour.Status.TRACKED &&
				 newStatus == TrackableBehaviour.Status.NO_POSE)
			{
				OnTrackingLost(newStatus);
			}
			else
			{
				OnTrackingLost(newStatus);
			}
		}

		#endregion // PUBLIC_METHODS

		#region PROTECTED_METHODS

		/// <summary>
		/// Fires nothing if Start found no TrackableBehaviour; otherwise it raises the UnityEvent
		/// and then the C# event, passing the behaviour.
		/// </summary>
		protected virtual void OnTrackingFound(TrackableBehaviour.Status status)
		{
			if (mTrackableBehaviour)
			{
				VuforiaTrackingFound?.Invoke();
				TrackingFound?.Invoke(this, mTrackableBehaviour);
			}
		}

		protected virtual void OnTrackingLost(TrackableBehaviour.Status status)
		{
			if (mTrackableBehaviour)
			{
				VuforiaTrackingLost?.Invoke();
				TrackingLost?.Invoke(this, mTrackableBehaviour);
			}
		}

		#endregion // PROTECTED_METHODS
	}
}
