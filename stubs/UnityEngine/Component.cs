// Stand-in for the Unity engine: Component and Behaviour, the parts that hang on a GameObject.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject
        {
            get { return m_GameObject; }
        }

        public Transform transform
        {
            get { return m_GameObject != null ? m_GameObject.transform : null; }
        }

        public override string name
        {
            get { return m_GameObject != null ? m_GameObject.name : base.name; }
            set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; }
        }

        public string tag
        {
            get { return m_GameObject.tag; }
            set { m_GameObject.tag = value; }
        }

        public bool CompareTag(string tag)
        {
            return m_GameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_GameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return m_GameObject.GetComponent(type);
        }

        public Component GetComponent(string type)
        {
            return m_GameObject.GetComponent(type);
        }

        public T[] GetComponents<T>()
        {
            return m_GameObject.GetComponents<T>();
        }

        public Component[] GetComponents(Type type)
        {
            return m_GameObject.GetComponents(type);
        }

        public T GetComponentInChildren<T>()
        {
            return m_GameObject.GetComponentInChildren<T>();
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentInChildren<T>(includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return m_GameObject.GetComponentInChildren(type);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return m_GameObject.GetComponentsInChildren<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInChildren<T>(includeInactive);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            m_GameObject.GetComponentsInChildren<T>(includeInactive, result);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return m_GameObject.GetComponentsInChildren(type, includeInactive);
        }

        public T GetComponentInParent<T>()
        {
            return m_GameObject.GetComponentInParent<T>();
        }

        public Component GetComponentInParent(Type type)
        {
            return m_GameObject.GetComponentInParent(type);
        }

        public T[] GetComponentsInParent<T>()
        {
            return m_GameObject.GetComponentsInParent<T>();
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return m_GameObject.GetComponentsInParent<T>(includeInactive);
        }

        public void SendMessage(string methodName)
        {
            m_GameObject.SendMessage(methodName);
        }

        public void SendMessage(string methodName, object value)
        {
            m_GameObject.SendMessage(methodName, value);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            m_GameObject.SendMessage(methodName, value, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            m_GameObject.SendMessage(methodName, null, options);
        }

        public void BroadcastMessage(string methodName)
        {
            m_GameObject.BroadcastMessage(methodName);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            m_GameObject.BroadcastMessage(methodName, parameter);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            m_GameObject.BroadcastMessage(methodName, parameter, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            m_GameObject.BroadcastMessage(methodName, null, options);
        }

        public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            m_GameObject.SendMessageUpwards(methodName, value, options);
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            // Unity refuses to destroy a Transform and logs an error, leaving the object as it is.
            // This stub instead destroys the whole GameObject, children included.
            if (m_GameObject != null && !m_GameObject.m_Destroyed && this is Transform)
            {
                // a Transform goes with its GameObject
                m_GameObject.DestroyNow();
                return;
            }
            Behaviour b = this as Behaviour;
            if (b != null) b.OnRemoved();
            if (m_GameObject != null) m_GameObject.m_Components.Remove(this);
            base.DestroyNow();
        }
    }

    public class Behaviour : Component
    {
        private bool m_Enabled = true;
        internal bool m_Awoken;
        internal bool m_Started;
        internal bool m_StartQueued;
        internal bool m_EnabledCalled;   // OnEnable has run and OnDisable not yet

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                RefreshEnabledState();
            }
        }

        public bool isActiveAndEnabled
        {
            get { return m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy; }
        }

        // True when the behaviour lives in the scene (not a prefab asset), its object is active and it is enabled.
        internal bool IsLive
        {
            get { return !m_Destroyed && m_Enabled && m_GameObject != null && m_GameObject.IsLiveInScene; }
        }

        // Runs Awake / OnEnable / OnDisable so that the calls made match the current flags.
        internal void RefreshEnabledState()
        {
            if (m_Destroyed || m_GameObject == null) return;
            bool objectLive = m_GameObject.IsLiveInScene;
            if (objectLive && !m_Awoken)
            {
                m_Awoken = true;
                PlayerLoop.Call(this, "Awake");
                if (m_Destroyed || m_GameObject == null) return;
            }
            bool live = IsLive;
            if (live && !m_EnabledCalled)
            {
                m_EnabledCalled = true;
                PlayerLoop.Call(this, "OnEnable");
                if (!m_Started && !m_StartQueued)
                {
                    m_StartQueued = true;
                    PlayerLoop.QueueStart(this);
                }
            }
            else if (!live && m_EnabledCalled)
            {
                m_EnabledCalled = false;
                PlayerLoop.Call(this, "OnDisable");
            }
            // a coroutine stops with its object (not with a disabled behaviour)
            if (!m_GameObject.activeInHierarchy && this is MonoBehaviour) ((MonoBehaviour)this).StopAllCoroutines();
        }

        internal void OnRemoved()
        {
            if (m_EnabledCalled)
            {
                m_EnabledCalled = false;
                PlayerLoop.Call(this, "OnDisable");
            }
            if (m_Awoken) PlayerLoop.Call(this, "OnDestroy");
            MonoBehaviour mb = this as MonoBehaviour;
            if (mb != null)
            {
                mb.StopAllCoroutines();
                mb.CancelInvoke();
            }
        }
    }
}
