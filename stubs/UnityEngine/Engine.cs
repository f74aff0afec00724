// Stand-in for the engine: the host's one entry. Frame runs one frame over the live objects, Reset
// forgets everything so that runs and tests don't see each other.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine { public MonoBehaviour owner; public IEnumerator body; public int frame; public float time; }
        internal class Pending { public MonoBehaviour owner; public string method; public float time, rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly Dictionary<Object, float> destroys = new Dictionary<Object, float>(ReferenceEqualityComparer.Instance);
        static int frameCount;

        public static void Frame(float seconds = 0.02f)
        {
            Time.deltaTime = seconds * Time.timeScale;
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.started) continue;
                b.started = true;
                Call(b, "Start");
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate and the physics step run exactly once per frame here, with the
                // frame's deltaTime. Unity runs them at a fixed step, possibly zero or several
                // times in one frame.
                Each("FixedUpdate");
                foreach (Rigidbody2D body in objects.Where(g => g.active).SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
                    body.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner == null) routines.Remove(r);
                else if (r.owner.gameObject.active && frameCount >= r.frame && Time.time >= r.time) Advance(r);
            }
            foreach (Pending p in invokes.ToList())
            {
                if (p.owner == null) invokes.Remove(p);
                if (!invokes.Contains(p) || Time.time < p.time) continue;
                if (p.rate > 0) p.time += p.rate; else invokes.Remove(p);
                Call(p.owner, p.method);
            }
            Each("LateUpdate");
            GUI.boxes.Clear();
            if (Event.current == null) Event.current = new Event { type = EventType.Repaint, mousePosition = new Vector2(-1, -1) };
            Each("OnGUI");
            Event.current = null;
            foreach (KeyValuePair<Object, float> d in destroys.ToList())
            {
                if (d.Value > Time.time) continue;
                destroys.Remove(d.Key);
                DestroyNow(d.Key);
            }
            if (SceneManager.pending != null)
            {
                foreach (GameObject g in objects.Where(g => !Kept(g)).ToList()) DestroyNow(g);
                SceneManager.Activate();
            }
            Time.time += Time.deltaTime;
            Input.Release();
            frameCount++;
        }

        public static void Reset()
        {
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            destroys.Clear();
            SceneManager.Forget();
            Application.Forget();
            Input.Release(true);
            Input.acceleration = new Vector3(0, 0, 0);
            Input.touches = new Touch[0];
            Input.axes.Clear();
            Event.current = null;
            GUI.skin = null;
            GUI.boxes.Clear();
            Screen.width = 1920;
            Screen.height = 1080;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return objects.ToList().Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>().ToList()).Where(b => b.enabled && b != null);
        }

        static void Each(string method)
        {
            foreach (MonoBehaviour b in Behaviours()) Call(b, method);
        }

        static bool Kept(GameObject g) { return g.kept || (!(g.transform.parent is null) && Kept(g.transform.parent.gameObject)); }

        internal static void Awake(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) Call(b, "Awake");
            // Children are woken whether they are active or not, while Unity gives Awake only to
            // active objects.
            foreach (Transform child in g.transform.children.ToList()) Awake(child.gameObject);
        }

        // Calls a script's method by name, private too; what it throws is printed as the engine's
        // console does, and the frame goes on.
        internal static void Call(Component target, string method, object value = null)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body) { Advance(new Routine { owner = owner, body = body }); }

        static void Advance(Routine r)
        {
            bool more;
            try { more = r.body.MoveNext(); }
            catch (Exception e) { Console.Error.WriteLine(e); more = false; }
            routines.Remove(r);
            if (!more) return;
            routines.Add(r);
            r.frame = frameCount + 1;
            r.time = r.body.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void Schedule(MonoBehaviour owner, string method, float time, float rate)
        {
            invokes.Add(new Pending { owner = owner, method = method, time = Time.time + time, rate = rate });
        }

        internal static void ScheduleDestroy(Object obj, float time)
        {
            if (!destroys.TryGetValue(obj, out float at) || time < at) destroys[obj] = time;
        }

        static void DestroyNow(Object obj)
        {
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            if (!(obj is GameObject g)) return;
            foreach (Transform child in g.transform.children.ToList()) DestroyNow(child.gameObject);
            g.transform.parent = null;
            objects.Remove(g);
        }
    }
}
