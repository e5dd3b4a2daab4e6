// Stand-in for PlayMaker's FsmVariables (HutongGames.PlayMaker), a plain stand-in: a variable is made on first ask, as the template asset is not here.
using System.Collections.Generic;

namespace HutongGames.PlayMaker
{
    public class FsmVariables
    {
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public FsmGameObject FindFsmGameObject(string name)
        {
            return Find<FsmGameObject>(name);
        }

        public FsmFloat FindFsmFloat(string name)
        {
            return Find<FsmFloat>(name);
        }

        public FsmInt FindFsmInt(string name)
        {
            return Find<FsmInt>(name);
        }

        public FsmVector3 FindFsmVector3(string name)
        {
            return Find<FsmVector3>(name);
        }

        internal void Clear()
        {
            variables.Clear();
        }

        /// <summary>
        /// An unknown name makes and keeps a new variable here, keyed by type and name; PlayMaker's
        /// Find methods return null instead.
        /// </summary>
        private T Find<T>(string name) where T : class, new()
        {
            var key = typeof(T).Name + ":" + name;
            object variable;
            if (!variables.TryGetValue(key, out variable))
            {
                variable = new T();
                variables.Add(key, variable);
            }

            return (T)variable;
        }
    }
}
