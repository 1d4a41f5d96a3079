// Stand-in for the Unity engine for this project: Transform and RectTransform, without scale.
using System.Collections.Generic;

namespace UnityEngine;

// The inspector's rotation orders; this stand-in keeps Unity's default, ZXY.
internal enum RotationOrder
{
    OrderXYZ, OrderXZY, OrderYZX, OrderYXZ, OrderZXY, OrderZYX
}

public class Transform : Component
{
    [SerializeField]
    private Vector3 m_LocalPosition;
    [SerializeField]
    private Quaternion m_LocalRotation = Quaternion.identity;
    internal readonly List<Transform> children = new List<Transform>();
    private Transform parentTransform;

    public Transform parent { get => parentTransform; set => SetParent(value); }
    public int childCount => children.Count;

    public Transform GetChild(int index) => children[index];

    public void SetParent(Transform parent) => SetParent(parent, true);

    /// <summary>
    /// With worldPositionStays the world position and rotation are kept, else the local ones.
    /// </summary>
    public void SetParent(Transform parent, bool worldPositionStays)
    {
        if (ReferenceEquals(parent, parentTransform) || destroyed)
            return;
        Vector3 worldPosition = position;
        Quaternion worldRotation = rotation;
        EngineHost.ChangeHierarchy(gameObject, () =>
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
            if (worldPositionStays)
            {
                position = worldPosition;
                rotation = worldRotation;
            }
        });
    }

    /// <summary>
    /// The index among the parent's children, or among the root objects for a root.
    /// </summary>
    public int GetSiblingIndex()
    {
        return parentTransform == null ? new List<GameObject>(EngineHost.RootObjects).IndexOf(gameObject) : parentTransform.children.IndexOf(this);
    }

    /// <summary>
    /// Moves the transform among its parent's children; roots keep their creation order.
    /// </summary>
    public void SetSiblingIndex(int index)
    {
        if (parentTransform == null)
            return;
        parentTransform.children.Remove(this);
        parentTransform.children.Insert(Mathf.Clamp(index, 0, parentTransform.children.Count), this);
    }

    public Vector3 localPosition { get => m_LocalPosition; set => m_LocalPosition = value; }
    public Quaternion localRotation { get => m_LocalRotation; set => m_LocalRotation = value; }

    public Vector3 position
    {
        get => parentTransform == null ? m_LocalPosition : parentTransform.rotation * m_LocalPosition + parentTransform.position;
        set => m_LocalPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
    }

    public Quaternion rotation
    {
        get => parentTransform == null ? m_LocalRotation : parentTransform.rotation * m_LocalRotation;
        set => m_LocalRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
    }

    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => m_LocalRotation.eulerAngles; set => m_LocalRotation = Quaternion.Euler(value); }
    public Vector3 forward => rotation * Vector3.forward;
    public Vector3 up => rotation * Vector3.up;
    public Vector3 right => rotation * Vector3.right;

    /// <summary>
    /// Turns by angle degrees about axis in the transform's own space.
    /// </summary>
    public void Rotate(Vector3 axis, float angle)
    {
        m_LocalRotation = (m_LocalRotation * Quaternion.AngleAxis(angle, axis)).Normalized();
    }

    internal RotationOrder rotationOrder => RotationOrder.OrderZXY;

    // The local Euler angles as the inspector shows them, each in -180..180.
    internal Vector3 GetLocalEulerAngles(RotationOrder order)
    {
        Vector3 e = localEulerAngles;
        return new Vector3(e.x > 180 ? e.x - 360 : e.x, e.y > 180 ? e.y - 360 : e.y, e.z > 180 ? e.z - 360 : e.z);
    }
}

public class RectTransform : Transform
{
    [SerializeField]
    private Vector2 m_SizeDelta;

    public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
}
