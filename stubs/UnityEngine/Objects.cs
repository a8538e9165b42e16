// Stand-in for the Unity engine (not the engine): objects, components and the life cycle that
// the game's scripts use, run by the frame loop in Engine.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    /// <summary>
    /// There is no == overload here, so a destroyed object still compares unequal to null, unlike
    /// Unity.
    /// </summary>
    public class Object
    {
        /// <summary>
        /// This is a plain field in this stub, so a component's name is its own and starts as null,
        /// whereas in Unity a component's name is its GameObject's.
        /// </summary>
        public string name;

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component).gameObject;
            go.tetap = true;
        }

        public static void Destroy(Object target)
        {
            // Destruction is immediate in this stub, whereas Unity defers it to the end of the
            // frame.
            if (target is GameObject go)
            {
                Engine.Hancurkan(go);
            }
            else if (target is Component c)
            {
                c.gameObject.komponen.Remove(c);
                Engine.HentikanSemua(c);
            }
        }

        /// <summary>
        /// A copy of the prefab and of every object inside it. References that point inside the
        /// prefab are pointed at the copies, so each copy has its own children.
        /// </summary>
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject asal = original as GameObject ?? (original as Component).gameObject;
            var peta = new Dictionary<Object, Object>();
            GameObject salinan = Salin(asal, peta);
            foreach (Object baru in peta.Values)
            {
                if (baru is Component c)
                {
                    Engine.PetakanRujukan(c, peta);
                }
            }
            salinan.transform.SetParent(parent);
            Engine.Bangunkan(salinan);
            return (T)peta[original];
        }

        static GameObject Salin(GameObject asal, Dictionary<Object, Object> peta)
        {
            var go = new GameObject(asal.name + "(Clone)");
            go.activeSelf = asal.activeSelf;
            peta[asal] = go;
            peta[asal.transform] = go.transform;
            foreach (Component c in asal.komponen)
            {
                if (c is Transform)
                {
                    continue;
                }
                // MemberwiseClone copies every field, private ones too, and shares lists and
                // arrays between original and copy, whereas Unity's Instantiate copies serialized
                // data.
                var baru = (Component)c.MemberwiseClone();
                baru.gameObject = go;
                baru.bangun = false;
                baru.mulai = false;
                go.komponen.Add(baru);
                peta[c] = baru;
            }
            foreach (Transform anak in asal.transform.anak)
            {
                Salin(anak.gameObject, peta).transform.SetParent(go.transform);
            }
            return go;
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> komponen = new List<Component>();
        internal bool tetap;
        public bool activeSelf { get; internal set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform in this stub, whereas Unity's constructor adds a
            // plain Transform.
            transform = new RectTransform();
            transform.gameObject = this;
            komponen.Add(transform);
            Engine.Daftar(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool active
        {
            get => activeInHierarchy;
            set => SetActive(value);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
            {
                return;
            }
            bool sebelum = activeInHierarchy;
            activeSelf = value;
            if (!sebelum && activeInHierarchy)
            {
                Engine.Bangunkan(this);
            }
            else if (sebelum && !activeInHierarchy)
            {
                Engine.Matikan(this);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T();
            c.gameObject = this;
            komponen.Add(c);
            if (!Engine.Memuat && activeInHierarchy)
            {
                Engine.Bangunkan(c);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in komponen)
            {
                if (c is T t)
                {
                    return t;
                }
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T t = GetComponent<T>();
            if (t != null)
            {
                return t;
            }
            // Inactive children are searched too, unlike Unity's default, which skips components
            // on inactive objects.
            foreach (Transform anak in transform.anak)
            {
                t = anak.gameObject.GetComponentInChildren<T>();
                if (t != null)
                {
                    return t;
                }
            }
            return default;
        }

        public IEnumerable<Component> Components => komponen;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool bangun, mulai;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> anak = new List<Transform>();
        public Transform parent { get; private set; }
        public IEnumerable<Transform> Children => anak;

        public void SetParent(Transform baru)
        {
            parent?.anak.Remove(this);
            parent = baru;
            baru?.anak.Add(this);
        }
    }

    public class RectTransform : Transform
    {
        public Vector3 position;
        public Vector3 localPosition;
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it calls no OnEnable or OnDisable, unlike Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the game object '" + gameObject.name + "' is inactive!");
                return null;
            }
            return Engine.Mulai(this, routine);
        }

        public void Invoke(string methodName, float time) => Engine.Jadwalkan(this, methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Jadwalkan(this, methodName, time, repeatRate);

        public void CancelInvoke(string methodName) => Engine.Batalkan(this, methodName);

        public void CancelInvoke() => Engine.Batalkan(this, null);

        public bool IsInvoking(string methodName) => Engine.Dijadwalkan(this, methodName);

        public static void print(object message) => Console.Error.WriteLine(message);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour pemilik;
        internal IEnumerator rutin;
        internal object tunggu;
        internal int bingkai;
    }

    /// <summary>A coroutine that yields it goes on once the simulated clock has moved on by the seconds.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float sampai;

        public WaitForSeconds(float seconds) => sampai = Time.time + seconds;
    }
}
