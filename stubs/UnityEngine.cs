// Stand-in for the Unity engine API that the game's scripts call. It is not the engine: it keeps the
// objects of one scene, runs their life cycle frame by frame when the host asks (StandIn.RunFrame),
// and draws nothing. Only the types and members that the game, the example and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace UnityEngine
{
    /// <summary>The stand-in's own host calls: frames, input, scenes and what OnGUI drew.</summary>
    public static class StandIn
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal static bool loading;
        internal static string pressedLabel;
        static float fixedTimeLeft;
        static int frame;
        /// <summary>What OnGUI drew in the last frame, labels and [buttons].</summary>
        public static readonly List<string> Drawn = new List<string>();
        /// <summary>Exceptions thrown by the game's callbacks, logged and kept as the engine does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        /// <summary>Destroys every object, kept ones too, and resets time and input.</summary>
        public static void Reset()
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            toDestroy.Clear();
            Errors.Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.Clear();
            Input.held.Clear();
        }

        public static void Touch() { Input.touchList.Add(new Touch { phase = TouchPhase.Began }); Input.mouseDown = true; }
        public static void HoldKey(KeyCode key) { Input.held.Add(key); }
        public static void ReleaseKey(KeyCode key) { if (Input.held.Remove(key)) Input.up.Add(key); }
        public static void PressGui(string label) { pressedLabel = label; }

        /// <summary>Runs one frame of the given length in seconds.</summary>
        public static void RunFrame(float seconds)
        {
            frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.unscaledDeltaTime = seconds;
            Time.time += Time.deltaTime;
            // Behaviours made by a Start call are started in the same frame, before its Updates.
            List<MonoBehaviour> toStart;
            while ((toStart = Live().Where(mb => !mb.started && mb.enabled && mb.awoken).ToList()).Count > 0)
            {
                foreach (MonoBehaviour mb in toStart)
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            }
            for (fixedTimeLeft += Time.deltaTime; fixedTimeLeft >= Time.fixedDeltaTime - 0.0001f; fixedTimeLeft -= Time.fixedDeltaTime)
                CallAll("FixedUpdate");
            CallAll("Update");
            foreach (MonoBehaviour mb in Live()) mb.StepRoutines(frame);
            CallAll("LateUpdate");
            Drawn.Clear();
            // OnGUI runs once per frame in this stub, unlike Unity, which calls it once for each
            // GUI event, such as the layout and repaint passes of every frame.
            CallAll("OnGUI");
            pressedLabel = null;
            Input.Clear();
            foreach (var pair in toDestroy.ToArray())
            {
                if (pair.Value > Time.time) continue;
                toDestroy.Remove(pair);
                DestroyNow(pair.Key);
            }
        }

        static MonoBehaviour[] Live() { return Object.FindObjectsOfType<MonoBehaviour>(); }

        static void CallAll(string method)
        {
            foreach (MonoBehaviour mb in Live())
                if (mb.started && mb.enabled && mb.gameObject != null && mb.gameObject.activeInHierarchy) Call(mb, method);
        }

        internal static void Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = Method(mb.GetType(), method);
            if (m == null || mb.destroyed) return;
            try { m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            string key = type.FullName + ":" + name;
            if (!methods.TryGetValue(key, out MethodInfo found))
            {
                for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name);
                methods[key] = found;
            }
            return found;
        }

        /// <summary>Calls Awake on every component of the hierarchy that is active and not yet awake.</summary>
        internal static void Wake(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken)
                {
                    mb.awoken = true;
                    Call(mb, "Awake");
                }
            }
            foreach (Transform child in go.transform.children.ToArray()) Wake(child.gameObject);
        }

        internal static void Destroy(Object obj, float t) { toDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.parentT?.children.Remove(go.transform);
                objects.Remove(go);
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null && !go.keep) DestroyNow(go);
            Application.loadedLevelName = name;
            loading = true;
            try { scenes[name](); }
            finally { loading = false; }
            foreach (GameObject go in objects.ToArray())
                if (go.transform.parent == null) Wake(go);
        }

        internal static GameObject Clone(GameObject src)
        {
            var map = new Dictionary<Object, Object>();
            GameObject root = CloneTree(src, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            root.name = src.name + "(Clone)";
            root.transform.localPosition = src.transform.position;
            root.transform.localRotation = src.transform.rotation;
            return root;
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            GameObject go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.tag = src.tag;
            go.activeSelfFlag = src.activeSelfFlag;
            go.transform.localPosition = src.transform.localPosition;
            go.transform.localRotation = src.transform.localRotation;
            go.transform.localScale = src.transform.localScale;
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                var copy = (Component)Activator.CreateInstance(c.GetType());
                copy.go = go;
                if (copy is Behaviour b) b.enabled = ((Behaviour)c).enabled;
                go.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in src.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentT = go.transform;
                go.transform.children.Add(childCopy.transform);
            }
            return go;
        }

        static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || f.IsInitOnly) continue;
                    object value = f.GetValue(src);
                    if (Copyable(f.FieldType)) f.SetValue(dst, MapValue(value, map));
                }
            }
        }

        // As the engine's serializer: values, strings, engine objects and arrays of them are copied;
        // other classes keep what the constructor gave.
        static bool Copyable(Type t)
        {
            return t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || (t.IsArray && Copyable(t.GetElementType()));
        }

        static object MapValue(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            if (value is Array a)
            {
                Array copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(MapValue(a.GetValue(i), map), i);
                return copy;
            }
            return value;
        }
    }

    public class Object
    {
        [NonSerialized] internal bool destroyed;
        string objectName;
        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return o != null; }
        public override bool Equals(object other) { return ReferenceEquals(this, other); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj, float t = 0f) { StandIn.Destroy(obj, t); }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.keep = true;
        }

        public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return StandIn.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>().ToArray();
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            // Only a GameObject can be cloned in this stub: a component passed as original reaches
            // the clone step as null and fails there, while Unity copies that component's
            // GameObject and returns the copy's matching component.
            GameObject clone = StandIn.Clone(original as GameObject);
            StandIn.Wake(clone);
            return clone as T;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject clone = StandIn.Clone(original as GameObject);
            clone.transform.localPosition = position;
            clone.transform.localRotation = rotation;
            StandIn.Wake(clone);
            return clone as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelfFlag = true;
        internal bool keep;
        public string tag = "Untagged";
        public Transform transform { get; private set; }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            transform = types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.go = this;
            components.Add(transform);
            StandIn.objects.Add(this);
            foreach (Type t in types)
                if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf { get { return activeSelfFlag; } }
        public bool activeInHierarchy
        {
            get { return !destroyed && activeSelfFlag && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// SetActive calls no OnEnable or OnDisable in this stub, and setting a Behaviour's enabled
        /// calls neither; Unity calls them on each behaviour whose active or enabled state changes.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelfFlag = value;
            if (value) StandIn.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found) return found;
            return default(T);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        Component AddComponent(Type type)
        {
            foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(c => req.m_Type0.IsInstanceOfType(c))) AddComponent(req.m_Type0);
            var c = (Component)Activator.CreateInstance(type);
            c.go = this;
            components.Add(c);
            StandIn.Wake(this);
            return c;
        }

        /// <summary>Calls the named method on every MonoBehaviour of this object, as a UI button does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (MonoBehaviour mb in components.OfType<MonoBehaviour>().ToArray())
            {
                MethodInfo m = StandIn.Method(mb.GetType(), methodName);
                if (m == null) continue;
                received = true;
                ParameterInfo[] ps = m.GetParameters();
                object[] args = ps.Length == 0 ? null : new[] { Convert.ChangeType(value, ps[0].ParameterType, CultureInfo.InvariantCulture) };
                try { m.Invoke(mb, args); }
                catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
            // A missing receiver gives only a plain log line here, while Unity's default for
            // SendMessage reports it as an error.
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, because no object carries it, unlike
        /// Unity, which throws for an undefined tag.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return StandIn.objects.Where(go => go.activeInHierarchy && go.tag == tag).ToArray();
        }
    }

    public class Component : Object
    {
        [NonSerialized] internal GameObject go;
        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public T GetComponent<T>() { return go.GetComponent<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class Coroutine { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public IEnumerator body;
            public string name;
            public float until;
            public WWW www;
            public int frame;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        /// <summary>
        /// A name with no such method gives a null MethodInfo here, so the Invoke call throws,
        /// unlike Unity, which logs an error and starts nothing.
        /// </summary>
        public Coroutine StartCoroutine(string methodName)
        {
            return Begin((IEnumerator)StandIn.Method(GetType(), methodName).Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) { routines.RemoveAll(r => r.name == methodName); }

        Coroutine Begin(IEnumerator body, string name)
        {
            var r = new Routine { body = body, name = name, frame = -1 };
            if (Step(r)) routines.Add(r);
            return new Coroutine();
        }

        bool Step(Routine r)
        {
            if (!r.body.MoveNext()) return false;
            r.www = r.body.Current as WWW;
            // Only WaitForSeconds and WWW hold a routine past the next frame here. Any other
            // yielded value, a Coroutine from StartCoroutine included, waits one frame, unlike
            // Unity, which waits for a yielded coroutine to finish.
            r.until = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
            return true;
        }

        internal void StepRoutines(int frame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (destroyed || !gameObject.activeInHierarchy) { routines.Clear(); return; }
                if (!routines.Contains(r) || r.frame == frame || Time.time < r.until || (r.www != null && !r.www.isDone)) continue;
                r.frame = frame;
                bool more;
                try { more = Step(r); }
                catch (Exception e) { StandIn.Report(e); more = false; }
                if (!more) routines.Remove(r);
            }
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Transform : Component
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition { get; set; }
        public Quaternion localRotation { get; set; } = Quaternion.identity;
        public Vector3 localScale { get; set; } = Vector3.one;

        public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }

        public Vector3 position
        {
            get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
            set
            {
                if (parentT == null) { localPosition = value; return; }
                Vector3 v = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
                Vector3 s = parentT.lossyScale;
                localPosition = new Vector3(s.x == 0 ? v.x : v.x / s.x, s.y == 0 ? v.y : v.y / s.y, s.z == 0 ? v.z : v.z / s.z);
            }
        }

        public Quaternion rotation
        {
            get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
            set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
        }

        public Transform parent { get { return parentT; } set { SetParent(value); } }

        public void SetParent(Transform newParent)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parentT?.children.Remove(this);
            parentT = newParent;
            newParent?.children.Add(this);
            position = pos;
            rotation = rot;
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position, Vector3.up); }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public void Normalize()
        {
            float m = (float)Math.Sqrt(x * x + y * y);
            if (m > 1e-5f) { x /= m; y /= m; } else { x = y = 0; }
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { Vector3 v = this; v.Normalize(); return v; } }
        public void Normalize()
        {
            float m = magnitude;
            this = m > 1e-5f ? this / m : zero;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
        public static Vector3 Scale(Vector3 a, Vector3 b) { return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z); }
        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
        }

        /// <summary>Turns a toward b as directions and moves its length toward b's, t clamped to 0..1.</summary>
        public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
        {
            t = Mathf.Clamp01(t);
            float ma = a.magnitude, mb = b.magnitude;
            if (ma < 1e-5f || mb < 1e-5f) return a + (b - a) * t;
            Vector3 da = a / ma, db = b / mb;
            float angle = (float)Math.Acos(Math.Max(-1f, Math.Min(1f, Dot(da, db))));
            Vector3 dir;
            if (angle < 1e-4f) dir = (da + (db - da) * t).normalized;
            else
            {
                float s = (float)Math.Sin(angle);
                dir = da * ((float)Math.Sin((1 - t) * angle) / s) + db * ((float)Math.Sin(t * angle) / s);
            }
            return dir * (ma + (mb - ma) * t);
        }

        public override string ToString() { return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            Vector3 n = axis.normalized;
            double half = angle * Math.PI / 360.0;
            float s = (float)Math.Sin(half);
            return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
                a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public static Quaternion LookRotation(Vector3 forward, Vector3 up)
        {
            Vector3 f = forward.normalized;
            if (f.magnitude < 1e-5f) return identity;
            Vector3 r = Vector3.Cross(up, f).normalized;
            if (r.magnitude < 1e-5f) r = new Vector3(1, 0, 0);
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z;
            if (trace > 0)
            {
                float s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                float s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                float s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            float t = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / t, (f.y + u.z) / t, t / 4, (r.y - u.x) / t);
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color gray { get { return new Color(0.5f, 0.5f, 0.5f); } }
        public static Color green { get { return new Color(0, 1, 0); } }
        public static Color red { get { return new Color(1, 0, 0); } }
    }

    public struct Rect
    {
        public float x, y, width, height;
        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public struct RaycastHit { }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static int Min(int a, int b) { return Math.Min(a, b); }
        public static float Pow(float f, float p) { return (float)Math.Pow(f, p); }
        public static float Cos(float f) { return (float)Math.Cos(f); }
        public static float Sin(float f) { return (float)Math.Sin(f); }
        public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
        public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
        public static float Clamp01(float f) { return Math.Max(0f, Math.Min(1f, f)); }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public static class Random
    {
        static System.Random rng = new System.Random();
        public static void InitState(int seed) { rng = new System.Random(seed); }
        public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
        /// <summary>
        /// Both this float Range and value stay below their upper bound here, since NextDouble is
        /// below 1, unlike Unity, whose float results may equal max or 1.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
        public static float value { get { return (float)rng.NextDouble(); } }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 800 by 480 in this stub, unlike Unity, which reports the current
        /// window or screen size.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public enum KeyCode { None, A, D, E, Q, S, W, LeftShift, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8 }

    public static class Input
    {
        internal static readonly List<Touch> touchList = new List<Touch>();
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        internal static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        internal static bool mouseDown;

        internal static void Clear()
        {
            touchList.Clear();
            up.Clear();
            mouseDown = false;
        }

        public static Touch[] touches { get { return touchList.ToArray(); } }
        public static int touchCount { get { return touchList.Count; } }
        /// <summary>
        /// Any button other than 0 always reports false in this stub; Unity also reports the right
        /// (1) and middle (2) buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }

        public static float GetAxis(string axisName)
        {
            // The axes jump straight to -1, 0 or 1 from the held keys here, while Unity's keyboard
            // axes move toward those values gradually by their sensitivity and gravity. An unknown
            // axis name gives 0 here, where Unity throws.
            if (axisName == "Horizontal") return (held.Contains(KeyCode.D) ? 1 : 0) - (held.Contains(KeyCode.A) ? 1 : 0);
            if (axisName == "Vertical") return (held.Contains(KeyCode.W) ? 1 : 0) - (held.Contains(KeyCode.S) ? 1 : 0);
            return 0;
        }
    }

    public struct AnimatorStateInfo
    {
        public int fullPathHash;
    }

    /// <summary>Keeps parameters and the current state; no clip is played.</summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        [NonSerialized] readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>The stand-in's record of every trigger set, in order.</summary>
        [NonSerialized] public readonly List<string> triggers = new List<string>();
        [NonSerialized] string state;
        public float speed = 1f;

        public void SetTrigger(string name) { triggers.Add(name); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetInteger(string name, int value) { ints[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
        /// <summary>
        /// The state changes only through Play, so SetTrigger never moves it as Animator
        /// transitions would in Unity.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = 0f) { state = stateName; }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo { fullPathHash = state == null ? 0 : StringToHash(state) };
        }

        /// <summary>The stand-in's view for the host: the state, the parameters set and the last triggers.</summary>
        public string Describe()
        {
            return "state " + (state ?? "none") + string.Concat(floats.Select(p => ", " + p.Key + " " + p.Value.ToString(CultureInfo.InvariantCulture)))
                + string.Concat(ints.Select(p => ", " + p.Key + " " + p.Value)) + ", last triggers: " + string.Join(" ", triggers.Skip(triggers.Count - 5));
        }

        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) h = (h ^ c) * 16777619;
            return (int)h;
        }
    }

    public class Animation : Behaviour
    {
        [NonSerialized] string clip;
        /// <summary>
        /// Play always returns true here, whatever the name, unlike Unity, which returns false when
        /// no such clip can be played.
        /// </summary>
        public bool Play(string animation) { clip = animation; return true; }
        public bool IsPlaying(string name) { return clip == name; }
        /// <summary>The stand-in's record of the clip last played, for the host.</summary>
        public string Playing { get { return clip; } }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera"); }
        }
    }

    public enum FontStyle { Normal, Bold }

    public class Texture : Object { }

    public class Texture2D : Texture
    {
        readonly byte[] data;
        internal Texture2D(byte[] data) { this.data = data; }
        public byte[] GetRawTextureData() { return data; }
    }

    public class GUIElement : Behaviour { }

    public class GUIText : GUIElement
    {
        public string text = "";
        public FontStyle fontStyle;
    }

    public class GUITexture : GUIElement
    {
        public Texture texture;
    }

    public static class GUI
    {
        public static Color color = Color.white;

        /// <summary>Drawn as [text]; true in the frame after the host pressed that label.</summary>
        public static bool Button(Rect position, string text)
        {
            StandIn.Drawn.Add("[" + text + "]");
            if (StandIn.pressedLabel != text) return false;
            StandIn.pressedLabel = null;
            return true;
        }
    }

    public static class GUILayout
    {
        public static void Label(string text) { StandIn.Drawn.Add(text); }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static void LoadLevel(string name) { StandIn.LoadScene(name); }
    }

    /// <summary>Saved ints and strings, kept in a file: its path is the PLAYERPREFS_FILE variable,
    /// else playerprefs.txt in the working folder, or what FilePath is set to.</summary>
    public static class PlayerPrefs
    {
        static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
        static Dictionary<string, string> data;

        /// <summary>The stand-in's own setting; setting it reads that file on the next use.</summary>
        public static string FilePath { get { return path; } set { path = value; data = null; } }

        static Dictionary<string, string> Data
        {
            get
            {
                if (data == null)
                {
                    data = new Dictionary<string, string>();
                    if (File.Exists(path))
                    {
                        foreach (string line in File.ReadAllLines(path))
                        {
                            int tab = line.IndexOf('\t');
                            if (tab > 0) data[line.Substring(0, tab)] = line.Substring(tab + 1);
                        }
                    }
                }
                return data;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Data.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : defaultValue;
        }
        public static void SetInt(string key, int value) { Data[key] = value.ToString(CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Data.TryGetValue(key, out string v) ? v : defaultValue; }
        public static void SetString(string key, string value) { Data[key] = value; }
        public static void DeleteAll() { Data.Clear(); }
        public static void Save() { File.WriteAllLines(path, Data.Select(kv => kv.Key + "\t" + kv.Value)); }
    }

    /// <summary>Reads the bytes at a file: or http: URL in the background.</summary>
    public class WWW : IDisposable
    {
        readonly Task<byte[]> load;

        public WWW(string url)
        {
            load = Task.Run(() =>
            {
                var uri = new Uri(url);
                if (uri.IsFile) return File.ReadAllBytes(uri.LocalPath);
                using (var client = new HttpClient()) return client.GetByteArrayAsync(uri).Result;
            });
        }

        public bool isDone { get { return load.IsCompleted; } }
        public string error { get { return load.IsFaulted ? load.Exception.GetBaseException().Message : null; } }
        // Like the engine, a request that failed or is not done yet still gives a texture: a blank one.
        public Texture2D texture { get { return new Texture2D(load.IsCompletedSuccessfully ? load.Result : new byte[0]); } }
        public void Dispose() { }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        /// <summary>
        /// Unity clamps fillAmount to 0..1 when it is set; this stub keeps any value as given.
        /// </summary>
        public float fillAmount = 1f;
    }

    public class Slider : Behaviour
    {
        /// <summary>
        /// Unity's Slider clamps value to its minimum and maximum, and rounds it when whole numbers
        /// are set; this stub stores any value as given and has no minimum.
        /// </summary>
        public float value;
        public float maxValue = 1f;
    }
}
