/*
 * Keeps an in-memory key/value store whose key defaults, via CallerMemberName, to the calling
 * member's name, so a property's getter and setter share one entry.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace RenteTo.SDK.Windows.Platform.Services
{
    public class StateService
    {
        private Dictionary<string, object> appState = new Dictionary<string, object>();

        public void SetState(object value, [CallerMemberName] string key = null)
        {
            // A null key is ignored silently; CallerMemberName fills the key, so this happens only
            // when null is passed explicitly.
            if (key == null)
                return;

            if (appState.ContainsKey(key))
            {
                // Null removes an existing key, yet a new key is still added with a null value.
                if (value == null)
                {
                    appState.Remove(key);
                }
                else
                {
                    appState[key] = value;
                }
            }
            else
            {
                appState.Add(key, value);
            }
        }

        public T GetState<T>([CallerMemberName] string key = null)
        {
            if (appState.ContainsKey(key))
            {
                // The cast throws InvalidCastException if the stored value is not a T; a missing
                // key returns default(T).
                return (T)appState[key];
            }

            return default(T);
        }
    }
}
