// Stand-in for the Unity engine (its 4.x API) as the game's scripts call it: objects, components,
// behaviours and transforms. Nothing is rendered; Engine runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using N3 = System.Numerics.Vector3;
using Q = System.Numerics.Quaternion;

namespace UnityEngine
{
    public class Object
    {
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o) { return !ReferenceEquals(o, null); }
        /// <summary>
        /// Reference equality only, whereas Unity's == also counts a destroyed object as null.
        /// </summary>
        public static bool operator ==(Object a, Object b) { return ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !ReferenceEquals(a, b); }
        public override bool Equals(object o) { return ReferenceEquals(this, o); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static Object Instantiate(Object original)
        {
            // Only GameObjects can be cloned here, and a component passed in throws
            // InvalidCastException; Unity clones the component's whole object and returns the
            // copied component.
            GameObject clone = Clone((GameObject)original, null);
            clone.name += "(Clone)";
            return clone;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject clone = (GameObject)Instantiate(original);
            clone.transform.position = position;
            clone.transform.rotation = rotation.q;
            return clone;
        }

        static GameObject Clone(GameObject original, Transform parent)
        {
            GameObject clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.localPos = original.transform.localPos;
            clone.transform.localRot = original.transform.localRot;
            if (parent != null) clone.transform.Attach(parent);
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                // A shallow copy: fields that pointed into the original hierarchy still point
                // there, whereas Unity redirects them to the matching copies.
                Component copy = (Component)c.MemberwiseClone();
                copy.owner = clone;
                MonoBehaviour b = copy as MonoBehaviour;
                if (b != null) b.awoken = b.started = false;
                clone.components.Add(copy);
            }
            foreach (Transform child in original.transform.children) Clone(child.gameObject, clone.transform);
            return clone;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).FirstOrDefault();
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (inScene) Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        /// <summary>
        /// Only the flag changes: no OnEnable or OnDisable is called, unlike Unity.
        /// </summary>
        public void SetActive(bool value) { active = value; }

        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.owner = this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public void SendMessage(string methodName) { Send(methodName, new object[0]); }
        public void SendMessage(string methodName, object value) { Send(methodName, new[] { value }); }

        void Send(string methodName, object[] value)
        {
            bool received = false;
            foreach (MonoBehaviour b in GetComponents<MonoBehaviour>())
                received |= Engine.Call(b, methodName, value) || (value.Length > 0 && Engine.Call(b, methodName));
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only; Unity's Find also takes a path such as "Parent/Child".
            return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        public static GameObject FindWithTag(string tag)
        {
            // A tag that no object carries gives null, even one Unity has not defined, for which
            // Unity throws.
            return Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
        }

        public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject { get { return owner; } }
        public Transform transform { get { return owner.transform; } }
        public override string name { get { return owner.name; } set { owner.name = value; } }
        public string tag { get { return owner.tag; } set { owner.tag = value; } }

        public T GetComponent<T>() { return owner.GetComponent<T>(); }
        public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
        public void SendMessage(string methodName) { owner.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

        public Rigidbody rigidbody { get { return owner.rigidbody; } }
        public AudioSource audio { get { return owner.audio; } }
        public Collider collider { get { return owner.collider; } }
        public Camera camera { get { return owner.camera; } }
        public Animation animation { get { return owner.animation; } }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A field here, so switching it calls neither OnEnable nor OnDisable as Unity's property
        /// does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing, whereas Unity returns a Coroutine that can be yielded or stopped.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }

        public void StartCoroutine(string methodName)
        {
            Engine.StartCoroutine(this, (IEnumerator)Engine.Method(GetType(), methodName, 0).Invoke(this, null));
        }

        public void StopCoroutine(IEnumerator routine) { Engine.StopCoroutine(routine); }
        public void Invoke(string methodName, float time) { Engine.Invoke(this, methodName, time, 0); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Invoke(this, methodName, time, repeatRate); }
        public static void print(object message) { Debug.Log(message); }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    /// <summary>Position and rotation, local to the parent; world values take the parent's. No scale.</summary>
    public sealed class Transform : Component
    {
        internal N3 localPos;
        internal Q localRot = Q.Identity;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        internal Q rotation
        {
            get { return parentTransform == null ? localRot : parentTransform.rotation * localRot; }
            set { localRot = parentTransform == null ? value : Q.Inverse(parentTransform.rotation) * value; }
        }

        N3 worldPos
        {
            get { return parentTransform == null ? localPos : parentTransform.worldPos + N3.Transform(localPos, parentTransform.rotation); }
            set { localPos = parentTransform == null ? value : N3.Transform(value - parentTransform.worldPos, Q.Inverse(parentTransform.rotation)); }
        }

        public Vector3 position { get { return new Vector3(worldPos); } set { worldPos = value.n; } }
        public Vector3 localPosition { get { return new Vector3(localPos); } set { localPos = value.n; } }
        public Vector3 eulerAngles { get { return Euler(rotation); } set { rotation = Rotation(value); } }
        public Vector3 localEulerAngles { get { return Euler(localRot); } set { localRot = Rotation(value); } }
        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        public void SetParent(Transform newParent)
        {
            N3 p = worldPos;
            Q r = rotation;
            Attach(newParent);
            worldPos = p;
            rotation = r;
        }

        internal void Attach(Transform newParent)
        {
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            localRot = Q.Normalize(localRot * Rotation(new Vector3(xAngle, yAngle, zAngle)));
        }

        public void LookAt(Transform target)
        {
            N3 d = target.worldPos - worldPos;
            if (d == N3.Zero) return;
            rotation = Rotation(new Vector3(Degrees(Math.Atan2(-d.Y, Math.Sqrt(d.X * d.X + d.Z * d.Z))), Degrees(Math.Atan2(d.X, d.Z)), 0));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Q turn = Q.CreateFromAxisAngle(N3.Normalize(axis.n), angle * (float)Math.PI / 180);
            N3 p = point.n;
            worldPos = p + N3.Transform(worldPos - p, turn);
            rotation = Q.Normalize(turn * rotation);
        }

        /// <summary>Unity's order: z about Z, then x about X, then y about Y.</summary>
        static Q Rotation(Vector3 e)
        {
            const float r = (float)Math.PI / 180;
            return Q.CreateFromYawPitchRoll(e.y * r, e.x * r, e.z * r);
        }

        static Vector3 Euler(Q q)
        {
            N3 f = N3.Transform(N3.UnitZ, q), u = N3.Transform(N3.UnitY, q), r = N3.Transform(N3.UnitX, q);
            double level = Math.Sqrt(f.X * f.X + f.Z * f.Z), x = Math.Atan2(-f.Y, level);
            if (level < 1e-5) return new Vector3(Degrees(x), Degrees(Math.Atan2(-r.Z, r.X)), 0);
            return new Vector3(Degrees(x), Degrees(Math.Atan2(f.X, f.Z)), Degrees(Math.Atan2(r.Y, u.Y)));
        }

        static float Degrees(double radians)
        {
            // Rounds to four decimals and wraps into 0 to 360, so -90 becomes 270; Unity does not
            // round.
            double d = Math.Round(radians * 180 / Math.PI, 4);
            return (float)((d % 360 + 360) % 360);
        }
    }
}
