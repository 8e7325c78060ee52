// Stand-in for the Unity engine's Transform: parent and children, local and world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		/// <summary>
		/// localPosition, localRotation and localScale are plain fields in this stub, so a single
		/// axis such as localPosition.x can be assigned in place, which Unity's properties reject
		/// at compile time.
		/// </summary>
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }

		public void SetParent (Transform value, bool worldPositionStays)
		{
			for (Transform t = value; t != null; t = t.parentTransform)
				if (t == this)
					return;
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			bool wasActive = go.inScene && go.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			parentTransform = value;
			if (value != null)
				value.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3 (scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
			if (wasActive != (go.inScene && go.activeInHierarchy))
				Host.ActivationChanged (go, !wasActive);
		}

		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		/// <summary>Finds a child by name or by a path of names, active or not.</summary>
		public Transform Find (string path)
		{
			Transform t = this;
			foreach (string part in path.Split ('/')) {
				t = t.children.Find (c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
		public Transform FindChild (string path) { return Find (path); }

		public Vector3 TransformPoint (Vector3 p)
		{
			p = localRotation * Vector3.Scale (localScale, p) + localPosition;
			return parentTransform == null ? p : parentTransform.TransformPoint (p);
		}
		public Vector3 InverseTransformPoint (Vector3 p)
		{
			if (parentTransform != null)
				p = parentTransform.InverseTransformPoint (p);
			p = Quaternion.Inverse (localRotation) * (p - localPosition);
			return new Vector3 (p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}
		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}
		public Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler (value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler (value); } }
		public void Rotate (Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler (eulerAngles); }
		public void Translate (Vector3 translation, Space relativeTo = Space.Self)
		{
			position += relativeTo == Space.World ? translation : rotation * translation;
		}
		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
	}
}
