// Stand-in for the Unity engine (not the engine): the frame loop. Each frame runs Start, then
// Update on every active script, then the coroutines and the Invoke calls that are due, on a
// simulated clock that moves a fixed step per frame; a requested scene is loaded at the end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The simulated length of one frame, in seconds.</summary>
        public static float Step = 0.02f;
        static int FrameCount;

        /// <summary>Builders of the scenes that SceneManager.LoadScene can load, by name.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>Exceptions thrown by scripts; the engine logs them and carries on, as Unity does.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        static readonly List<GameObject> semua = new List<GameObject>();
        static readonly List<Coroutine> rutin = new List<Coroutine>();
        static readonly List<Jadwal> jadwal = new List<Jadwal>();
        static string adeganBerikut;
        static double jam;
        internal static bool Memuat;

        class Jadwal
        {
            public MonoBehaviour pemilik;
            public string nama;
            public double waktu;
            public float ulang;
        }

        public static IReadOnlyList<GameObject> Objects => semua;

        internal static void Daftar(GameObject go) => semua.Add(go);

        /// <summary>Builds a scene: every object that the builder makes and wires is woken only afterwards.</summary>
        public static void LoadScene(string name)
        {
            foreach (GameObject go in semua.ToList())
            {
                if (!Tetap(go))
                {
                    Hancurkan(go);
                }
            }
            Memuat = true;
            try
            {
                Scenes[name]();
            }
            finally
            {
                Memuat = false;
            }
            List<Component> baru = semua.Where(g => g.activeInHierarchy).SelectMany(g => g.komponen).Where(c => !c.bangun).ToList();
            foreach (Component c in baru)
            {
                c.bangun = true;
                Panggil(c, "Awake");
            }
            foreach (Component c in baru)
            {
                if (c is Behaviour b && b.enabled)
                {
                    Panggil(c, "OnEnable");
                }
            }
        }

        static bool Tetap(GameObject go) => go.tetap || (go.transform.parent != null && Tetap(go.transform.parent.gameObject));

        internal static void MintaAdegan(string name) => adeganBerikut = name;

        /// <summary>Runs one frame.</summary>
        public static void Frame()
        {
            FrameCount++;
            // Time moves a fixed Step each frame in this stub, unlike Unity, where it follows the
            // real clock.
            jam += Step;
            Time.time = (float)jam;
            Time.deltaTime = Step;
            List<Component> aktif = semua.Where(g => g.activeInHierarchy).SelectMany(g => g.komponen).ToList();
            foreach (Component c in aktif)
            {
                if (!c.mulai && Hidup(c))
                {
                    c.mulai = true;
                    Panggil(c, "Start");
                }
            }
            foreach (Component c in aktif)
            {
                if (c.mulai && Hidup(c))
                {
                    Panggil(c, "Update");
                }
            }
            foreach (Coroutine co in rutin.ToList())
            {
                if (!rutin.Contains(co))
                {
                    continue;
                }
                // Anything yielded other than WWW and WaitForSeconds, including a nested
                // coroutine, resumes on the next frame here, whereas Unity waits for a yielded
                // coroutine to finish.
                bool siap = co.tunggu is WWW www ? www.isDone : co.tunggu is WaitForSeconds w ? Time.time >= w.sampai - 1e-4 : co.bingkai < FrameCount;
                if (siap)
                {
                    Lanjut(co);
                }
            }
            foreach (Jadwal j in jadwal.ToList())
            {
                if (!jadwal.Contains(j) || j.waktu > jam + 1e-6)
                {
                    continue;
                }
                if (j.ulang < 0)
                {
                    jadwal.Remove(j);
                }
                else
                {
                    j.waktu = jam + j.ulang;
                }
                // A name with no parameterless method is skipped silently here, while Unity logs
                // an error when Invoke finds no such method.
                Panggil(j.pemilik, j.nama);
            }
            if (adeganBerikut != null)
            {
                string nama = adeganBerikut;
                adeganBerikut = null;
                LoadScene(nama);
            }
        }

        /// <summary>Runs frames until the simulated clock has moved on by the given seconds.</summary>
        public static void Run(float seconds)
        {
            int bingkai = Math.Max(1, (int)Math.Round(seconds / Step));
            for (int i = 0; i < bingkai; i++)
            {
                Frame();
            }
        }

        static bool Hidup(Component c) => !(c is Behaviour b) || b.enabled;

        internal static Coroutine Mulai(MonoBehaviour pemilik, IEnumerator routine)
        {
            var co = new Coroutine { pemilik = pemilik, rutin = routine };
            rutin.Add(co);
            Lanjut(co);
            return co;
        }

        static void Lanjut(Coroutine co)
        {
            bool lagi;
            try
            {
                lagi = co.rutin.MoveNext();
            }
            catch (Exception e)
            {
                Catat(e);
                lagi = false;
            }
            if (lagi)
            {
                co.tunggu = co.rutin.Current;
                co.bingkai = FrameCount;
            }
            else
            {
                rutin.Remove(co);
            }
        }

        internal static void Jadwalkan(MonoBehaviour pemilik, string nama, float waktu, float ulang)
        {
            jadwal.Add(new Jadwal { pemilik = pemilik, nama = nama, waktu = jam + waktu, ulang = ulang });
        }

        internal static void Batalkan(MonoBehaviour pemilik, string nama) => jadwal.RemoveAll(j => j.pemilik == pemilik && (nama == null || j.nama == nama));

        internal static bool Dijadwalkan(MonoBehaviour pemilik, string nama) => jadwal.Any(j => j.pemilik == pemilik && j.nama == nama);

        internal static void HentikanSemua(Component c)
        {
            rutin.RemoveAll(co => co.pemilik == c);
            jadwal.RemoveAll(j => j.pemilik == c);
        }

        /// <summary>Awake (once) and OnEnable for every script of an object that has just become active.</summary>
        internal static void Bangunkan(GameObject go)
        {
            if (Memuat || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.komponen.ToList())
            {
                Bangunkan(c);
            }
            foreach (Transform anak in go.transform.anak.ToList())
            {
                Bangunkan(anak.gameObject);
            }
        }

        internal static void Bangunkan(Component c)
        {
            if (!c.bangun)
            {
                c.bangun = true;
                Panggil(c, "Awake");
            }
            if (c is Behaviour b && b.enabled)
            {
                Panggil(c, "OnEnable");
            }
        }

        /// <summary>An object that becomes inactive stops its coroutines, as in Unity.</summary>
        internal static void Matikan(GameObject go)
        {
            // Unlike Unity, this stub calls no OnDisable when an object goes inactive; it only
            // stops coroutines.
            foreach (Component c in go.komponen)
            {
                rutin.RemoveAll(co => co.pemilik == c);
            }
            foreach (Transform anak in go.transform.anak)
            {
                Matikan(anak.gameObject);
            }
        }

        /// <summary>
        /// Destroying calls neither OnDisable nor OnDestroy in this stub, though Unity calls both.
        /// </summary>
        internal static void Hancurkan(GameObject go)
        {
            foreach (Transform anak in go.transform.anak.ToList())
            {
                Hancurkan(anak.gameObject);
            }
            foreach (Component c in go.komponen)
            {
                HentikanSemua(c);
            }
            go.transform.SetParent(null);
            semua.Remove(go);
        }

        /// <summary>Points a copied script's references to objects inside the prefab at their copies.</summary>
        internal static void PetakanRujukan(Component c, Dictionary<Object, Object> peta)
        {
            for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) is Object o && peta.TryGetValue(o, out Object baru))
                    {
                        f.SetValue(c, baru);
                    }
                }
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> metode = new Dictionary<(Type, string), MethodInfo>();

        static void Panggil(Component c, string nama)
        {
            Type t = c.GetType();
            if (!metode.TryGetValue((t, nama), out MethodInfo m))
            {
                for (Type u = t; m == null && u != null; u = u.BaseType)
                {
                    m = u.GetMethod(nama, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                metode[(t, nama)] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                object hasil = m.Invoke(c, null);
                if (hasil is IEnumerator e && c is MonoBehaviour mb)
                {
                    mb.StartCoroutine(e);
                }
            }
            catch (TargetInvocationException e)
            {
                Catat(e.InnerException);
            }
        }

        static void Catat(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }
    }

    public static class Time
    {
        public static float deltaTime;
        /// <summary>
        /// Plain writable fields in this stub, whereas Unity exposes both as read-only properties.
        /// </summary>
        public static float time;
    }
}
