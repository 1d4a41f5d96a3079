// Stand-in for the Vuforia SDK for this project: trackables and their handlers. There is no camera: the start
// tells a trackable its new status through SetStatus.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Vuforia;

public interface ITrackableEventHandler
{
    void OnTrackableStateChanged(TrackableBehaviour.Status previousStatus, TrackableBehaviour.Status newStatus);
}

public class TrackableBehaviour : MonoBehaviour
{
    public enum Status
    {
        NO_POSE, LIMITED, DETECTED, TRACKED, EXTENDED_TRACKED
    }

    public enum StatusInfo
    {
        NOT_OBSERVED, NORMAL, UNKNOWN
    }

    [SerializeField]
    private string mTrackableName = "";
    private readonly List<ITrackableEventHandler> handlers = new List<ITrackableEventHandler>();

    public string TrackableName { get => mTrackableName; set => mTrackableName = value; }
    public Status CurrentStatus { get; private set; }
    public StatusInfo CurrentStatusInfo { get; private set; }

    public void RegisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler)
    {
        if (!handlers.Contains(trackableEventHandler))
            handlers.Add(trackableEventHandler);
    }

    public bool UnregisterTrackableEventHandler(ITrackableEventHandler trackableEventHandler) => handlers.Remove(trackableEventHandler);

    /// <summary>
    /// Stand-in only, the camera's part: sets the status, then tells each registered handler the old and
    /// the new one; a handler's exception is logged, as in a frame.
    /// </summary>
    public void SetStatus(Status newStatus)
    {
        Status previousStatus = CurrentStatus;
        CurrentStatus = newStatus;
        CurrentStatusInfo = newStatus == Status.NO_POSE ? StatusInfo.NOT_OBSERVED : newStatus == Status.LIMITED ? StatusInfo.UNKNOWN : StatusInfo.NORMAL;
        foreach (ITrackableEventHandler handler in handlers.ToArray())
        {
            try
            {
                handler.OnTrackableStateChanged(previousStatus, newStatus);
            }
            catch (Exception e)
            {
                EngineHost.LogException(e);
            }
        }
    }
}
