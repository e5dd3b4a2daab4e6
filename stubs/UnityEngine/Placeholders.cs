// Stand-in-only: the blank placeholder objects that play the part of scene contents, prefabs and art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal static class Placeholders
    {
        internal const int MaxDepth = 3;

        internal static bool CanMake(Type type)
        {
            return typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.ContainsGenericParameters && type != typeof(Transform);
        }

        // A prefab asked for an interface holds the component that implements it: the one fullest component class
        // that implements it (no other implementing class derives from it); null where there is none or several.
        internal static Type Implementing(Type type)
        {
            if (!type.IsInterface)
            {
                return type;
            }
            var found = type.Assembly.GetTypes().Where(t => type.IsAssignableFrom(t) && CanMake(t)).ToList();
            found.RemoveAll(t => found.Any(other => other != t && t.IsAssignableFrom(other)));
            return found.Count == 1 ? found[0] : null;
        }

        internal static Object MakeInLoadedScene(Type type)
        {
            var scene = SceneManager.lastLoaded ?? SceneManager.ActiveData; // the first scene is loaded at start
            if (scene == null || !scene.loaded || !CanMake(type))
            {
                return null;
            }
            var made = new GameObject(type.Name, scene, true, true).MakeIfPlaceholder(type);
            // it stands in the scene since the scene loaded: its Start has run before anyone found it
            var behaviour = made as MonoBehaviour;
            if (behaviour != null && !behaviour.started && behaviour.awoken && behaviour.isActiveAndEnabled)
            {
                behaviour.started = true;
                behaviour.Lifecycle(LifecycleStep.Start);
            }
            return made;
        }

        internal static Object Asset(Type type, string name)
        {
            if (type == typeof(GameObject) || type == typeof(Object))
            {
                return new GameObject(name, null, true, true);
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                return CanMake(type) ? new GameObject(name, null, true, true).GetComponent(type) : null;
            }
            if (type.IsAbstract || type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null)
            {
                return null;
            }
            var asset = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : (Object)Activator.CreateInstance(type, true);
            asset.name = name;
            for (var t = type; !IsEngineType(t); t = t.BaseType)
            {
                foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field) && field.GetValue(asset) == null)
                    {
                        var art = typeof(Object).IsAssignableFrom(field.FieldType) && !typeof(Component).IsAssignableFrom(field.FieldType)
                            && !typeof(ScriptableObject).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(GameObject);
                        field.SetValue(asset, art ? Asset(field.FieldType, field.Name) : Serializable(field.FieldType));
                    }
                }
            }
            return asset;
        }

        internal static bool IsSerialized(FieldInfo field)
        {
            return !field.IsStatic && !field.IsInitOnly && !field.IsDefined(typeof(NonSerializedAttribute), false)
                && (field.IsPublic || field.IsDefined(typeof(SerializeField), false));
        }

        internal static bool IsEngineType(Type type)
        {
            return type.Assembly == typeof(Object).Assembly;
        }

        /// <summary>
        /// Unity leaves a serialized object reference that nothing assigned as null. Here each such
        /// null field, and each null component property of an implemented interface, gets a
        /// placeholder while depth is within MaxDepth. PlaceholderMade runs even when the depth
        /// limit skipped the filling.
        /// </summary>
        internal static void Fill(Component c, int depth)
        {
            if (depth <= MaxDepth)
            {
                for (var t = c.GetType(); !IsEngineType(t); t = t.BaseType)
                {
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (IsSerialized(field) && field.GetValue(c) == null)
                        {
                            var value = Make(field.FieldType, field.Name, c, depth + 1);
                            if (value != null)
                            {
                                field.SetValue(c, value);
                            }
                        }
                    }
                }
                // a component that the scene hands in through an interface's property (a receiver of a made card) gets its placeholder too
                foreach (var i in c.GetType().GetInterfaces())
                {
                    foreach (var property in i.GetProperties())
                    {
                        if (typeof(Component).IsAssignableFrom(property.PropertyType) && property.CanRead && property.CanWrite && property.GetValue(c) == null)
                        {
                            property.SetValue(c, Make(property.PropertyType, property.Name, c, depth + 1));
                        }
                    }
                }
            }
            c.PlaceholderMade();
        }

        private static object Make(Type type, string name, Component owner, int depth)
        {
            if (type == typeof(GameObject))
            {
                return Child(owner, name);
            }
            if (typeof(Transform).IsAssignableFrom(type))
            {
                return Child(owner, name).transformComponent;
            }
            if (typeof(Component).IsAssignableFrom(type))
            {
                if (!IsEngineType(type))
                {
                    foreach (var a in owner.go.GetComponentsInParent<Component>(true))
                    {
                        if (type.IsInstanceOfType(a) && a != owner)
                        {
                            return a;
                        }
                    }
                }
                // Fields typed as the Graphic bases get an Image and Selectable fields get a
                // Button, so that a drawable or clickable component stands in.
                var concrete = type == typeof(UI.Graphic) || type == typeof(UI.MaskableGraphic) ? typeof(UI.Image)
                    : type == typeof(UI.Selectable) ? typeof(UI.Button) : type;
                // in its own frame, as a scene's label or icon stands in a panel, so that its parent is not the owner's object
                return CanMake(concrete) ? Child(Child(owner, name), name).AddComponent(concrete, depth) : null;
            }
            if (typeof(Object).IsAssignableFrom(type))
            {
                return Asset(type, name);
            }
            if (typeof(UnityEventBase).IsAssignableFrom(type) && !type.IsAbstract)
            {
                return Activator.CreateInstance(type);
            }
            var element = type.IsArray ? type.GetElementType() : type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>) ? type.GetGenericArguments()[0] : null;
            if (element != null && (typeof(Object).IsAssignableFrom(element) || Serializable(element) != null))
            {
                // a prefab's list of objects or entries (home and away, one per goal): placeholders as its entries
                var list = (IList)Serializable(type);
                // Unity's serializer leaves an unassigned array or list empty. Here one of objects
                // or serializable entries gets ListEntries (4) entries, and for an array each
                // entry copies it into a new array one element longer.
                for (var i = 0; i < ListEntries; i++)
                {
                    var entry = typeof(Object).IsAssignableFrom(element) ? Make(element, name + i, owner, depth) : Serializable(element);
                    if (entry != null && !typeof(Object).IsAssignableFrom(element))
                    {
                        FillSerializable(entry, name + i, owner, depth);
                    }
                    if (type.IsArray)
                    {
                        list = AppendToArray(list, element, entry);
                    }
                    else
                    {
                        list.Add(entry);
                    }
                }
                return list;
            }
            return Serializable(type);
        }

        internal const int ListEntries = 4;

        private static IList AppendToArray(IList array, Type element, object entry)
        {
            var longer = Array.CreateInstance(element, array.Count + 1);
            array.CopyTo(longer, 0);
            longer.SetValue(entry, array.Count);
            return longer;
        }

        // a serializable entry's own object references stand in the owner's prefab too
        private static void FillSerializable(object entry, string name, Component owner, int depth)
        {
            foreach (var field in entry.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (IsSerialized(field) && field.GetValue(entry) == null && typeof(Object).IsAssignableFrom(field.FieldType))
                {
                    field.SetValue(entry, Make(field.FieldType, name + field.Name, owner, depth + 1));
                }
            }
        }

        // As Unity's serializer: arrays and lists are never null, nor are fields of a serializable class
        private static object Serializable(Type type)
        {
            if (type.IsArray)
            {
                return Array.CreateInstance(type.GetElementType(), 0);
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Activator.CreateInstance(type);
            }
            if (type.IsClass && !type.IsAbstract && type != typeof(string) && !typeof(Object).IsAssignableFrom(type)
                && type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                return Activator.CreateInstance(type);
            }
            return null;
        }

        private static GameObject Child(Component owner, string name)
        {
            return Child(owner.go, name);
        }

        private static GameObject Child(GameObject parent, string name)
        {
            var child = new GameObject(name, parent.sceneData, true, true);
            child.transformComponent.SetParent(parent.transformComponent, false);
            return child;
        }
    }
}
