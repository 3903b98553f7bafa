// Stand-in for UnityEngine's Transform and RectTransform: a real parent/child hierarchy with local and world poses.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parentT;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		[NonSerialized] Vector3 lp = Vector3.zero;
		[NonSerialized] Quaternion lr = Quaternion.identity;
		[NonSerialized] Vector3 ls = Vector3.one;
		[NonSerialized] Vector3 hint;
		[NonSerialized] bool hintOk = true;

		internal Transform()
		{
		}

		internal virtual void CopyFrom(Transform src)
		{
			lp = src.lp;
			lr = src.lr;
			ls = src.ls;
			hint = src.hint;
			hintOk = src.hintOk;
		}

		// Puts a new transform (a RectTransform) in this one's place, keeping pose, parent and children.
		internal void ReplaceWith(Transform other)
		{
			other.go = go;
			other.CopyFrom(this);
			other.parentT = parentT;
			other.children = children;
			foreach (Transform c in children)
			{
				c.parentT = other;
			}
			if (parentT != null)
			{
				parentT.children[parentT.children.IndexOf(this)] = other;
			}
			go.comps[0] = other;
			go.tr = other;
			destroyed = true;
		}

		public Vector3 localPosition
		{
			get { return lp; }
			set { lp = value; }
		}

		public Vector3 position
		{
			get { return parentT == null ? lp : parentT.localToWorldMatrix.MultiplyPoint3x4(lp); }
			set { lp = parentT == null ? value : parentT.worldToLocalMatrix.MultiplyPoint3x4(value); }
		}

		public Quaternion localRotation
		{
			get { return lr; }
			set
			{
				lr = value;
				hintOk = false;
			}
		}

		public Quaternion rotation
		{
			get { return parentT == null ? lr : parentT.rotation * lr; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		static float Wrap(float a)
		{
			a %= 360f;
			return a < 0f ? a + 360f : a;
		}

		public Vector3 localEulerAngles
		{
			get { return hintOk ? new Vector3(Wrap(hint.x), Wrap(hint.y), Wrap(hint.z)) : lr.eulerAngles; }
			set
			{
				lr = Quaternion.Euler(value);
				hint = value;
				hintOk = true;
			}
		}

		public Vector3 eulerAngles
		{
			get { return parentT == null ? localEulerAngles : rotation.eulerAngles; }
			set
			{
				if (parentT == null)
				{
					localEulerAngles = value;
				}
				else
				{
					rotation = Quaternion.Euler(value);
				}
			}
		}

		public Vector3 localScale
		{
			get { return ls; }
			set { ls = value; }
		}

		public Vector3 lossyScale => parentT == null ? ls : Vector3.Scale(parentT.lossyScale, ls);

		public Vector3 forward => rotation * new Vector3(0f, 0f, 1f);

		public Transform parent
		{
			get { return parentT; }
			set { SetParent(value, true); }
		}

		public Transform root
		{
			get
			{
				Transform t = this;
				while (t.parentT != null)
				{
					t = t.parentT;
				}
				return t;
			}
		}

		public void SetParent(Transform p) => SetParent(p, true);

		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == parentT)
			{
				return;
			}
			bool was = go.activeInHierarchy;
			Vector3 wp = position, wsc = lossyScale;
			Quaternion wr = rotation;
			if (parentT != null)
			{
				parentT.children.Remove(this);
			}
			else
			{
				EngineHost.roots.Remove(go);
			}
			parentT = p;
			if (p != null)
			{
				p.children.Add(this);
			}
			else if (!go.asset)
			{
				EngineHost.roots.Add(go);
			}
			if (worldPositionStays)
			{
				position = wp;
				Quaternion old = lr;
				bool oldHint = hintOk;
				rotation = wr;
				if (oldHint && Math.Abs(old.x - lr.x) + Math.Abs(old.y - lr.y) + Math.Abs(old.z - lr.z) + Math.Abs(old.w - lr.w) < 1e-6f)
				{
					lr = old;
					hintOk = true;
				}
				if (p != null)
				{
					Vector3 ps = p.lossyScale;
					ls = new Vector3(ps.x != 0f ? wsc.x / ps.x : ls.x, ps.y != 0f ? wsc.y / ps.y : ls.y, ps.z != 0f ? wsc.z / ps.z : ls.z);
				}
				else
				{
					ls = wsc;
				}
			}
			EngineHost.ActiveChanged(go, was);
		}

		public void Translate(Vector3 translation) => position = position + rotation * translation;

		public void Rotate(Vector3 eulers) => localRotation = lr * Quaternion.Euler(eulers);

		public void Rotate(Vector3 axis, float angle) => localRotation = lr * Quaternion.AngleAxis(angle, axis);

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.x != 0f || d.y != 0f || d.z != 0f)
			{
				rotation = Quaternion.LookRotation(d, new Vector3(0f, 1f, 0f));
			}
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
				{
					if (c.go.name == part)
					{
						next = c;
						break;
					}
				}
				if (next == null)
				{
					return null;
				}
				t = next;
			}
			return t;
		}

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		public int GetSiblingIndex() => parentT == null ? EngineHost.roots.IndexOf(go) : parentT.children.IndexOf(this);

		public Matrix4x4 localToWorldMatrix
		{
			get
			{
				Matrix4x4 m = Matrix4x4.TRS(lp, lr, ls);
				return parentT == null ? m : parentT.localToWorldMatrix * m;
			}
		}

		public Matrix4x4 worldToLocalMatrix => localToWorldMatrix.inverse;

		public Vector3 TransformPoint(Vector3 p) => localToWorldMatrix.MultiplyPoint3x4(p);

		public Vector3 InverseTransformPoint(Vector3 p) => worldToLocalMatrix.MultiplyPoint3x4(p);

		public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
	}

	public sealed class RectTransform : Transform
	{
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		/// <summary>
		/// Here anchoredPosition and sizeDelta are plain fields, not tied to localPosition. In
		/// Unity, moving one of them moves the other.
		/// </summary>
		public Vector2 anchoredPosition = new Vector2(0f, 0f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);

		internal RectTransform()
		{
		}

		internal override void CopyFrom(Transform src)
		{
			base.CopyFrom(src);
			if (src is RectTransform r)
			{
				anchorMin = r.anchorMin;
				anchorMax = r.anchorMax;
				anchoredPosition = r.anchoredPosition;
				sizeDelta = r.sizeDelta;
				pivot = r.pivot;
			}
		}

		public Vector2 offsetMin
		{
			get { return new Vector2(anchoredPosition.x - sizeDelta.x * pivot.x, anchoredPosition.y - sizeDelta.y * pivot.y); }
			set
			{
				Vector2 max = offsetMax;
				SetOffsets(value, max);
			}
		}

		public Vector2 offsetMax
		{
			get { return new Vector2(anchoredPosition.x + sizeDelta.x * (1f - pivot.x), anchoredPosition.y + sizeDelta.y * (1f - pivot.y)); }
			set
			{
				Vector2 min = offsetMin;
				SetOffsets(min, value);
			}
		}

		void SetOffsets(Vector2 min, Vector2 max)
		{
			sizeDelta = new Vector2(max.x - min.x, max.y - min.y);
			anchoredPosition = new Vector2(min.x + sizeDelta.x * pivot.x, min.y + sizeDelta.y * pivot.y);
		}
	}
}
