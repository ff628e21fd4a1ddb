// Plain stand-in for the Unity engine: the host's side. It keeps the scene, runs frames in Unity's
// order and takes the pointer, the left button and Escape; the start and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Host
    {
        public const float frameLength = 1 / 60f;
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<(GameObject target, double due)> doomed = new List<(GameObject, double)>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly RenderTexture screen = new RenderTexture();
        private static GameObject pointedAt;
        private static GameObject entered;
        private static GameObject pressedOn;
        internal static double time;
        internal static int frame;
        internal static Material blitted;
        internal static bool quitRequested;

        /// <summary>
        /// Set once the game has quit; the scene is gone then and frames do nothing.
        /// </summary>
        public static bool quit { get; private set; }

        /// <summary>
        /// Takes an object and its children out of the scene: a prefab gets no messages and is only
        /// copied by Instantiate.
        /// </summary>
        public static GameObject Prefab(GameObject gameObject) {
            foreach (GameObject part in hierarchy(gameObject)) {
                scene.Remove(part);
            }
            return gameObject;
        }

        /// <summary>
        /// Gives an animator a state: its clip's length and the method its end event calls, if any.
        /// The first state is the default one. A state named after a bool is played when the bool is
        /// set, from the state named in from, or from any state when from is null.
        /// </summary>
        public static void AddState(Animator animator, string state, float length, string clipEvent = null, string from = null) {
            animator.states[state] = (length, clipEvent, from);
            animator.defaultState ??= state;
        }

        /// <summary>
        /// Clears the scene, time and input so that a run starts fresh, with no event subscribers left.
        /// </summary>
        public static void Reset() {
            tearDown();
            routines.Clear();
            doomed.Clear();
            touching.Clear();
            pointedAt = entered = pressedOn = null;
            Input.held = Input.down = Input.up = Input.escape = false;
            time = frame = 0;
            blitted = null;
            quit = quitRequested = false;
            // Unlike Unity, which seeds its generator differently each run, the seed is fixed at
            // 0, so the same commands give the same random values.
            Random.generator = new System.Random(0);
        }

        public static void Hover(GameObject target) {
            pointedAt = target;
        }

        public static void Press() {
            Input.down = Input.held = true;
        }

        public static void Release() {
            Input.up = true;
            Input.held = false;
        }

        public static void Escape() {
            Input.escape = true;
        }

        /// <summary>
        /// Hovers the target, presses, runs a frame, releases and runs another.
        /// </summary>
        public static void Click(GameObject target) {
            Hover(target);
            Press();
            Frame(frameLength);
            Release();
            Frame(frameLength);
        }

        public static void Run(float seconds) {
            for (int i = (int)Math.Round(seconds / frameLength); i > 0 && !quit; i--) {
                Frame(frameLength);
            }
        }

        /// <summary>
        /// One frame in Unity's order: Start, triggers, pointer and mouse messages, Update,
        /// coroutines and Invokes, animators and their events, OnRenderImage, destruction.
        /// </summary>
        public static void Frame(float deltaTime) {
            if (quit) {
                return;
            }
            frame++;
            // Unlike Unity's measured frame time, time advances by exactly the deltaTime passed
            // in; Run and Click pass 1/60 s.
            time += deltaTime;
            Time.deltaTime = deltaTime;
            // Unlike Unity, which runs Awake inside AddComponent, a component added to a live
            // object is first woken here, at the start of the next frame.
            foreach (Component component in live<Component>().Where(c => !c.awoken).ToList()) {
                if (!component.awoken) {
                    component.activated();
                }
            }
            foreach (MonoBehaviour script in live<MonoBehaviour>().Where(s => !s.started && s.awoken && s.enabled).ToList()) {
                script.started = true;
                send(script, "Start");
            }
            triggers();
            pointer();
            // Unlike Unity, no FixedUpdate or LateUpdate message is sent in a frame.
            foreach (MonoBehaviour script in live<MonoBehaviour>().Where(s => s.started && s.enabled).ToList()) {
                send(script, "Update");
            }
            runRoutines();
            foreach (Animator animator in live<Animator>().Where(a => a.enabled).ToList()) {
                animator.advance(deltaTime);
            }
            foreach (Camera camera in live<Camera>().Where(c => c.enabled).ToList()) {
                send(camera.gameObject, "OnRenderImage", screen, screen);
            }
            while (doomed.Any(d => d.due <= time + 1e-6)) {
                var due = doomed.Where(d => d.due <= time + 1e-6).ToList();
                doomed.RemoveAll(due.Contains);
                due.ForEach(d => destroyNow(d.target));
            }
            Input.down = Input.up = Input.escape = false;
            if (quitRequested) {
                Console.WriteLine("quit");
                foreach (MonoBehaviour script in live<MonoBehaviour>().ToList()) {
                    send(script, "OnApplicationQuit");
                }
                tearDown();
                quit = true;
            }
        }

        /// <summary>
        /// A live object by its id, as Show prints it, or the first of that name.
        /// </summary>
        public static GameObject Find(string target) {
            return scene.FirstOrDefault(g => target.TrimStart('#') == g.GetInstanceID().ToString()) ??
                   scene.FirstOrDefault(g => g.name == target);
        }

        /// <summary>
        /// One object: its id, name, world position, scale, animator state, particles and pitch.
        /// </summary>
        public static string Describe(GameObject gameObject) {
            var line = new StringBuilder($"#{gameObject.GetInstanceID()} {gameObject.name}");
            line.Append(gameObject.activeInHierarchy ? "" : " (inactive)");
            line.Append($" at {gameObject.transform.position} scale {gameObject.transform.localScale.x:0.###}");
            foreach (Behaviour off in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.enabled)) {
                line.Append($" {off.GetType().Name} off");
            }
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator) {
                line.Append(" anim " + (animator.enabled ? animator.state : "off"));
            }
            ParticleSystem particles = gameObject.GetComponent<ParticleSystem>();
            if (particles) {
                line.Append(" particles " + (particles.playing ? "playing" : "stopped") + (particles.loop ? " looping" : ""));
            }
            AudioSource audio = gameObject.GetComponent<AudioSource>();
            if (audio) {
                line.Append($" pitch {audio.pitch:0.###}");
            }
            return line.ToString();
        }

        /// <summary>
        /// The live objects as a tree, then the floats of the material the camera last blitted.
        /// </summary>
        public static string Show() {
            var text = new StringBuilder();
            void tree(GameObject part, int depth) {
                text.Append(' ', 2 * depth).AppendLine(Describe(part));
                foreach (Transform child in part.transform) {
                    tree(child.gameObject, depth + 1);
                }
            }
            scene.Where(g => g.transform.parent is null).ToList().ForEach(root => tree(root, 0));
            if (blitted) {
                text.AppendLine($"blit {blitted.name}" + string.Concat(blitted.floats.Select(f => $" {f.Key} {f.Value:0.###}")));
            }
            return text.ToString();
        }

        internal static GameObject instantiate(GameObject original, Vector3 position) {
            var copies = new Dictionary<Object, Object>();
            GameObject clone = copy(original, null, copies);
            foreach (var (source, target) in copies.Where(c => c.Key is Component && !(c.Key is Transform)).ToList()) {
                for (Type type = source.GetType(); type != typeof(Component); type = type.BaseType) {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        // Unity copies only serialized fields. Here, every instance field that a
                        // type from Host's own assembly declares below Component is copied,
                        // private and unserialized ones included. Other types get their public and
                        // [SerializeField] fields. As in Unity, references into the copied
                        // hierarchy are remapped.
                        if (type.Assembly == typeof(Host).Assembly || field.IsPublic || field.IsDefined(typeof(SerializeField))) {
                            object value = field.GetValue(source);
                            field.SetValue(target, value is Object o && copies.TryGetValue(o, out Object counterpart) ? counterpart : value);
                        }
                    }
                }
            }
            clone.name = original.name + "(Clone)";
            clone.transform.localPosition = position;
            clone.transform.localAngle = 0;
            if (clone.activeSelf) {
                activate(clone, true);
            }
            return clone;
        }

        private static GameObject copy(GameObject original, Transform parent, Dictionary<Object, Object> copies) {
            var clone = new GameObject(original.name) { tag = original.tag };
            clone.SetActive(original.activeSelf);
            clone.transform.parent = parent;
            copies[original] = clone;
            copies[original.transform] = clone.transform;
            clone.transform.localPosition = original.transform.localPosition;
            clone.transform.localScale = original.transform.localScale;
            clone.transform.localAngle = original.transform.localAngle;
            foreach (Component component in original.components.Where(c => !(c is Transform))) {
                var part = (Component)Activator.CreateInstance(component.GetType());
                part.gameObject = clone;
                clone.components.Add(part);
                copies[component] = part;
            }
            foreach (Transform child in original.transform) {
                copy(child.gameObject, clone.transform, copies);
            }
            return clone;
        }

        internal static void destroyLater(GameObject target, float seconds) {
            doomed.Add((target, time + seconds));
        }

        private static void destroyNow(GameObject target) {
            if (target.destroyed) {
                return;
            }
            List<GameObject> parts = hierarchy(target).ToList();
            List<GameObject> active = parts.Where(p => p.activeInHierarchy).ToList();
            target.transform.parent?.children.Remove(target.transform);
            foreach (GameObject part in parts) {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
            }
            active.ForEach(part => part.components.ForEach(c => c.deactivated()));
            foreach (GameObject part in parts) {
                foreach (MonoBehaviour script in part.components.OfType<MonoBehaviour>().Where(s => s.awoken)) {
                    send(script, "OnDestroy");
                }
                scene.Remove(part);
            }
        }

        private static void tearDown() {
            while (scene.Count > 0) {
                scene.Where(g => g.transform.parent is null).ToList().ForEach(destroyNow);
            }
        }

        /// <summary>
        /// Sends the enable or disable messages of an object whose activeInHierarchy has changed.
        /// </summary>
        internal static void activate(GameObject gameObject, bool active) {
            foreach (Component component in gameObject.components.ToList()) {
                if (active) {
                    component.activated();
                } else {
                    component.deactivated();
                }
            }
            foreach (Transform child in gameObject.transform) {
                if (child.gameObject.activeSelf) {
                    activate(child.gameObject, active);
                }
            }
        }

        internal static void startRoutine(MonoBehaviour owner, IEnumerator steps) {
            var routine = new Routine { owner = owner, steps = steps };
            routines.Add(routine);
            step(routine);
        }

        private static void step(Routine routine) {
            routine.frame = frame;
            try {
                if (!routine.steps.MoveNext()) {
                    routine.done = true;
                }
                routine.due = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            } catch (Exception e) {
                Console.WriteLine(e);
                routine.done = true;
            }
        }

        private static void runRoutines() {
            foreach (Routine routine in routines.ToList()) {
                if (routine.done || routine.frame == frame || routine.due > time + 1e-6) {
                    continue;
                }
                if (!routine.owner || (routine.steps != null && !routine.owner.gameObject.activeInHierarchy)) {
                    routine.done = true;
                } else if (routine.steps == null) {
                    routine.done = true;
                    send(routine.owner, routine.method);
                } else {
                    step(routine);
                }
            }
            routines.RemoveAll(r => r.done);
        }

        private static void triggers() {
            List<Collider2D> colliders = live<Collider2D>().Where(c => c.enabled).ToList();
            foreach (Collider2D a in colliders) {
                foreach (Collider2D b in colliders.Where(b => a.GetInstanceID() < b.GetInstanceID())) {
                    Vector3 apart = a.transform.position - b.transform.position;
                    float reach = a.radius * a.transform.lossyScale.x + b.radius * b.transform.lossyScale.x;
                    // Unlike Unity's 2D physics, colliders are circles compared in x and y only,
                    // no rigidbody is needed, and only OnTriggerEnter2D is sent, never
                    // OnTriggerStay2D or OnTriggerExit2D.
                    if (MathF.Sqrt(apart.x * apart.x + apart.y * apart.y) >= reach) {
                        touching.Remove((a, b));
                    } else if (touching.Add((a, b))) {
                        send(a.gameObject, "OnTriggerEnter2D", b);
                        send(b.gameObject, "OnTriggerEnter2D", a);
                    }
                }
            }
        }

        private static void pointer() {
            GameObject over = pointedAt && pointedAt.activeInHierarchy ? pointedAt : null;
            var data = new PointerEventData();
            // Unity would also send OnMouseEnter; here only OnMouseExit and the pointer handlers
            // are called. Any hovered object qualifies, with or without a collider, while Unity's
            // mouse messages need a collider hit.
            if (entered != over) {
                if (entered) {
                    send(entered, "OnMouseExit");
                    handlers<IPointerExitHandler>(entered).ForEach(h => h.OnPointerExit(data));
                }
                entered = over;
                if (over) {
                    handlers<IPointerEnterHandler>(over).ForEach(h => h.OnPointerEnter(data));
                }
            }
            if (over) {
                // Unity gives the mouse position in screen pixels; here it is the hovered object's
                // world position.
                Input.mousePosition = over.transform.position;
                send(over, "OnMouseOver");
                if (Input.down) {
                    pressedOn = over;
                    send(over, "OnMouseDown");
                }
            }
            if (Input.up && pressedOn) {
                send(pressedOn, "OnMouseUp");
                // Unlike Unity, no OnMouseUpAsButton is sent when the button is released over the
                // object it went down on.
                if (pressedOn == over) {
                    handlers<IPointerClickHandler>(over).ForEach(h => h.OnPointerClick(data));
                }
                pressedOn = null;
            }
        }

        private static List<T> handlers<T>(GameObject target) =>
            target.components.OfType<MonoBehaviour>().Where(s => s.enabled).OfType<T>().ToList();

        private static IEnumerable<T> live<T>() where T : Component =>
            scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());

        private static IEnumerable<GameObject> hierarchy(GameObject root) {
            yield return root;
            foreach (Transform child in root.transform) {
                foreach (GameObject part in hierarchy(child.gameObject)) {
                    yield return part;
                }
            }
        }

        /// <summary>
        /// Calls a script's message by name, private ones included, if it has one.
        /// </summary>
        internal static void send(MonoBehaviour script, string message, params object[] args) {
            if (!methods.TryGetValue((script.GetType(), message), out MethodInfo method)) {
                method = script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                methods[(script.GetType(), message)] = method;
            }
            try {
                method?.Invoke(script, method.GetParameters().Length == 0 ? null : args);
            } catch (TargetInvocationException e) {
                Console.WriteLine(e.InnerException);
            }
        }

        internal static void send(GameObject target, string message, params object[] args) {
            foreach (MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToList()) {
                send(script, message, args);
            }
        }
    }
}
