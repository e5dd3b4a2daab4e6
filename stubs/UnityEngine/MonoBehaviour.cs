// Stand-in for Unity's MonoBehaviour: lifecycle methods found by reflection, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        private static readonly Dictionary<Type, MethodInfo[]> lifecycleMethods = new Dictionary<Type, MethodInfo[]>();
        internal bool started;

        internal override void Lifecycle(LifecycleStep step)
        {
            if (step == LifecycleStep.Awake)
            {
                EngineLoop.AddBehaviour(this);
            }
            var method = Methods(GetType())[(int)step];
            if (method == null)
            {
                return;
            }
            try
            {
                var result = method.Invoke(this, null);
                // Any lifecycle method that returns an IEnumerator is started as a coroutine here.
                // Unity allows that for Start but reports an error for methods such as Update.
                if (result is IEnumerator)
                {
                    StartCoroutine((IEnumerator)result);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal override void HierarchyDeactivated()
        {
            base.HierarchyDeactivated();
            StopAllCoroutines();
        }

        internal override void Destroying()
        {
            base.Destroying();
            StopAllCoroutines();
        }

        internal bool HasLifecycle(LifecycleStep step)
        {
            return Methods(GetType())[(int)step] != null;
        }

        private static MethodInfo[] Methods(Type type)
        {
            MethodInfo[] methods;
            if (!lifecycleMethods.TryGetValue(type, out methods))
            {
                var names = Enum.GetNames(typeof(LifecycleStep));
                methods = new MethodInfo[names.Length];
                for (int i = 0; i < names.Length; i++)
                {
                    for (var t = type; methods[i] == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    {
                        methods[i] = t.GetMethod(names[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                    }
                }
                lifecycleMethods[type] = methods;
            }
            return methods;
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return StartCoroutine(routine, null);
        }

        public Coroutine StartCoroutine(string methodName)
        {
            return StartCoroutine(methodName, null);
        }

        public Coroutine StartCoroutine(string methodName, object value)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            var args = method.GetParameters().Length == 0 ? null : new[] { value };
            return StartCoroutine((IEnumerator)method.Invoke(this, args), methodName);
        }

        private Coroutine StartCoroutine(IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            if (destroyed || !go.activeInHierarchy || !go.InScene)
            {
                Debug.LogError("Coroutine not started: the game object '" + name + "' is inactive");
                return null;
            }
            var coroutine = new Coroutine(this, routine, methodName);
            EngineLoop.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine != null && routine.owner == this)
            {
                routine.Stop();
            }
        }

        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var c in EngineLoop.coroutines.ToArray())
            {
                if (c.owner == this && c.routine == routine)
                {
                    c.Stop();
                }
            }
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in EngineLoop.coroutines.ToArray())
            {
                if (c.owner == this && c.methodName == methodName)
                {
                    c.Stop();
                }
            }
        }

        public void StopAllCoroutines()
        {
            foreach (var c in EngineLoop.coroutines.ToArray())
            {
                if (ReferenceEquals(c.owner, this))
                {
                    c.Stop();
                }
            }
        }

        public void Invoke(string methodName, float time)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method == null)
            {
                Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
                return;
            }
            EngineLoop.invokes.Add(new KeyValuePair<float, Action>(Time.time + time, () =>
            {
                if (this != null)
                {
                    method.Invoke(this, null);
                }
            }));
        }
    }
}
