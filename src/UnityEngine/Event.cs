/*
 * Wraps an event in a struct so OnTrigger can raise it with or without a value; each copy of the
 * struct carries its own subscriber list.
 */
using System;

namespace UnityEngine
{
    public struct Event<T>
    {
        public delegate void Delegate(T value);

        public event Delegate trigger;

        public void OnTrigger(T value)
        {
            trigger?.Invoke(value);
        }
    }

    public struct Event
    {
        public delegate void Delegate();

        public event Delegate trigger;

        public void OnTrigger()
        {
            trigger?.Invoke();
        }
    }
}
