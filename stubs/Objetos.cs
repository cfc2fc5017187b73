// Stand-in for the Unity engine's object model: Object, GameObject, Component, Transform, Behaviour, MonoBehaviour.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		internal bool destruido;
		private string nombre = string.Empty;

		public virtual string name { get { return nombre; } set { nombre = value; } }

		public static bool operator == (Object a, Object b) {
			bool aNulo = EsNulo (a), bNulo = EsNulo (b);
			if (aNulo || bNulo) { return aNulo && bNulo; }
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !EsNulo (o); }
		internal static bool EsNulo (Object o) { return ReferenceEquals (o, null) || o.destruido; }

		/// <summary>
		/// Gives only the name here, unlike Unity, whose ToString also appends the type in
		/// parentheses.
		/// </summary>
		public override string ToString () { return name; }

		public static Object Instantiate (Object original) { return Clonador.Instanciar (original, null, null); }
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) { return Clonador.Instanciar (original, position, rotation); }

		/// <summary>Takes effect at the end of the frame, as in Unity.</summary>
		public static void Destroy (Object obj) { if (!EsNulo (obj)) { Motor.PorDestruir.Add (obj); } }

		public static Object[] FindObjectsOfType (Type type) {
			var hallados = new List<Object> ();
			foreach (GameObject go in Motor.Activos ()) {
				foreach (Component c in go.componentes) {
					if (type.IsInstanceOfType (c)) { hallados.Add (c); }
				}
			}
			Array resultado = Array.CreateInstance (type, hallados.Count);
			for (int i = 0; i < hallados.Count; i++) { resultado.SetValue (hallados[i], i); }
			return (Object[])resultado;
		}
	}

	public sealed class GameObject : Object {
		internal readonly List<Component> componentes = new List<Component> ();
		internal bool prefab;
		private bool activo = true;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject (string name, params Type[] components) {
			this.name = name;
			bool rect = Array.IndexOf (components, typeof(RectTransform)) >= 0;
			transform = rect ? new RectTransform () : new Transform ();
			transform.gameObject = this;
			componentes.Add (transform);
			Motor.Objetos.Add (this);
			foreach (Type t in components) {
				if (t != typeof(Transform) && t != typeof(RectTransform)) { AddComponent (t); }
			}
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activo; } }
		public bool activeInHierarchy {
			get { return activo && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive (bool value) { activo = value; }

		public Component AddComponent (Type t) {
			foreach (RequireComponent r in t.GetCustomAttributes (typeof(RequireComponent), true)) {
				if (GetComponent (r.m_Type0) == null) { AddComponent (r.m_Type0); }
			}
			var c = (Component)Activator.CreateInstance (t, true);
			c.gameObject = this;
			componentes.Add (c);
			return c;
		}
		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }

		public Component GetComponent (Type type) {
			foreach (Component c in componentes) {
				if (type.IsInstanceOfType (c) && !c.destruido) { return c; }
			}
			return null;
		}
		public T GetComponent<T> () { return (T)(object)GetComponent (typeof(T)); }

		public static GameObject Find (string name) {
			string[] partes = name.Trim ('/').Split (new[] { '/' }, 2);
			foreach (GameObject go in Motor.Activos ()) {
				if (go.name != partes[0]) { continue; }
				if (partes.Length == 1) { return go; }
				if (go.transform.parent != null) { continue; }
				Transform hijo = go.transform.Find (partes[1]);
				if (hijo != null && hijo.gameObject.activeInHierarchy) { return hijo.gameObject; }
			}
			return null;
		}
		/// <summary>
		/// This stub never checks that the tag is defined, so an unknown tag gives null here and an
		/// empty array below, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag (string tag) {
			foreach (GameObject go in Motor.Activos ()) {
				if (go.tag == tag) { return go; }
			}
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag (string tag) {
			var hallados = new List<GameObject> ();
			foreach (GameObject go in Motor.Activos ()) {
				if (go.tag == tag) { hallados.Add (go); }
			}
			return hallados.ToArray ();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Component GetComponent (Type type) { return gameObject.GetComponent (type); }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class Transform : Component, IEnumerable {
		private Transform padre;
		internal readonly List<Transform> hijos = new List<Transform> ();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		/// <summary>
		/// Rotation is kept per Transform and is never combined with the parent's, unlike Unity,
		/// where rotation is the world rotation built from the parents' rotations.
		/// </summary>
		public Quaternion rotation = Quaternion.identity;

		public Transform parent {
			get { return padre; }
			set { SetParent (value); }
		}
		/// <summary>
		/// Only the world position is kept across the change; Unity's SetParent also keeps the
		/// world rotation and scale.
		/// </summary>
		public void SetParent (Transform nuevo) {
			Vector3 pos = position;
			if (padre != null) { padre.hijos.Remove (this); }
			padre = nuevo;
			if (nuevo != null) { nuevo.hijos.Add (this); }
			position = pos;
		}

		/// <summary>World position is the parent's position plus localPosition (no parent rotation or scale).</summary>
		public Vector3 position {
			get { return padre == null ? localPosition : padre.position + localPosition; }
			set { localPosition = padre == null ? value : value - padre.position; }
		}
		public Vector3 lossyScale {
			get { return padre == null ? localScale : Vector3.Scale (padre.lossyScale, localScale); }
		}
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		public void Rotate (Vector3 eulers) { rotation = rotation * Quaternion.Euler (eulers); }
		public void Rotate (float x, float y, float z) { Rotate (new Vector3 (x, y, z)); }
		public void LookAt (Vector3 worldPosition) {
			Vector3 dir = worldPosition - position;
			if (dir.sqrMagnitude > 0f) { rotation = Quaternion.LookRotation (dir); }
		}

		public Transform Find (string n) {
			Transform actual = this;
			foreach (string parte in n.Split ('/')) {
				Transform hallado = null;
				foreach (Transform h in actual.hijos) {
					if (h.name == parte && !h.destruido) { hallado = h; break; }
				}
				if (hallado == null) { return null; }
				actual = hallado;
			}
			return actual;
		}
		public Transform FindChild (string n) { return Find (n); }
		public int childCount { get { return hijos.Count; } }
		public int GetChildCount () { return hijos.Count; }
		public Transform GetChild (int index) { return hijos[index]; }
		public void SetSiblingIndex (int index) {
			if (padre == null) { return; }
			padre.hijos.Remove (this);
			padre.hijos.Insert (Math.Min (Math.Max (index, 0), padre.hijos.Count), this);
		}
		public int GetSiblingIndex () { return padre == null ? 0 : padre.hijos.IndexOf (this); }
		public IEnumerator GetEnumerator () { return new List<Transform> (hijos).GetEnumerator (); }
	}

	/// <summary>
	/// Adds nothing to Transform here, while Unity's RectTransform also has anchors, pivot,
	/// sizeDelta and anchoredPosition.
	/// </summary>
	public sealed class RectTransform : Transform { }

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool iniciado;

		public void Invoke (string methodName, float time) { Motor.Invocar (this, methodName, time, -1f); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Motor.Invocar (this, methodName, time, repeatRate); }
		public void CancelInvoke (string methodName) { Motor.Invocaciones.RemoveAll (i => i.dueño == this && i.metodo == methodName); }
		public void CancelInvoke () { Motor.Invocaciones.RemoveAll (i => i.dueño == this); }

		public Coroutine StartCoroutine (IEnumerator routine) {
			var c = new Coroutine { dueño = this, rutina = routine };
			Motor.Corrutinas.Add (c);
			c.Avanzar ();
			return c;
		}
	}

	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute {
		public Type m_Type0;
		/// <summary>
		/// Only one required type is kept here; Unity's attribute also has constructors taking two
		/// or three types, kept in m_Type1 and m_Type2.
		/// </summary>
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	/// <summary>Copies a hierarchy as Object.Instantiate does.</summary>
	internal static class Clonador {
		internal static Object Instanciar (Object original, Vector3? posicion, Quaternion? rotacion) {
			GameObject raiz = original is Component comp ? comp.gameObject : (GameObject)original;
			var mapa = new Dictionary<Object, Object> ();
			var pares = new List<KeyValuePair<Component, Component>> ();
			GameObject copia = Copiar (raiz, null, mapa, pares);
			copia.name = raiz.name + "(Clone)";
			foreach (var par in pares) { CopiarCampos (par.Key, par.Value, mapa); }
			if (posicion.HasValue) { copia.transform.position = posicion.Value; }
			if (rotacion.HasValue) { copia.transform.rotation = rotacion.Value; }
			return original is Component ? mapa[original] : copia;
		}

		static GameObject Copiar (GameObject origen, Transform padre, Dictionary<Object, Object> mapa, List<KeyValuePair<Component, Component>> pares) {
			var copia = origen.transform is RectTransform ? new GameObject (origen.name, typeof(RectTransform)) : new GameObject (origen.name);
			copia.tag = origen.tag;
			copia.SetActive (origen.activeSelf);
			mapa[origen] = copia;
			mapa[origen.transform] = copia.transform;
			if (padre != null) { copia.transform.SetParent (padre); }
			copia.transform.localPosition = origen.transform.localPosition;
			copia.transform.localScale = origen.transform.localScale;
			copia.transform.rotation = origen.transform.rotation;
			foreach (Component c in origen.componentes) {
				if (c is Transform || c.destruido) { continue; }
				var nuevo = (Component)Activator.CreateInstance (c.GetType (), true);
				nuevo.gameObject = copia;
				copia.componentes.Add (nuevo);
				mapa[c] = nuevo;
				pares.Add (new KeyValuePair<Component, Component> (c, nuevo));
			}
			foreach (Transform hijo in origen.transform.hijos) {
				if (!hijo.destruido) { Copiar (hijo.gameObject, copia.transform, mapa, pares); }
			}
			return copia;
		}

		/// <summary>Scripts keep their public fields; engine components keep all their state.</summary>
		static void CopiarCampos (Component origen, Component destino, Dictionary<Object, Object> mapa) {
			// Unity also copies private fields marked SerializeField and gives the clone fresh
			// copies of serializable classes and lists, with their references remapped. Here such
			// private fields keep their constructed values, and a list, or an array whose elements
			// are not Unity objects, is shared by both copies.
			bool script = origen is MonoBehaviour;
			for (Type t = origen.GetType (); t != typeof(Component) && t != null; t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly) { continue; }
					bool copiar = !script || t == typeof(Behaviour) || f.IsPublic;
					if (t == typeof(MonoBehaviour)) { copiar = false; }
					if (copiar) { f.SetValue (destino, Remapear (f.GetValue (origen), mapa)); }
				}
			}
		}

		static object Remapear (object valor, Dictionary<Object, Object> mapa) {
			if (valor is Object o && mapa.TryGetValue (o, out Object copia)) { return copia; }
			if (valor is Array arr && typeof(Object).IsAssignableFrom (arr.GetType ().GetElementType ())) {
				var nuevo = (Array)arr.Clone ();
				for (int i = 0; i < nuevo.Length; i++) { nuevo.SetValue (Remapear (nuevo.GetValue (i), mapa), i); }
				return nuevo;
			}
			return valor;
		}
	}
}
