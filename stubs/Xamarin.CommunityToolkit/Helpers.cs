// Stand-in for the Xamarin.CommunityToolkit package (not served by the registry): the weak event
// managers the app raises its PropertyChanged and other events through.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Xamarin.CommunityToolkit.Helpers
{
    /// <summary>Keeps handlers by event name, holding each handler's target weakly.</summary>
    public class DelegateWeakEventManager
    {
        private readonly Dictionary<string, List<(WeakReference Target, MethodInfo Method)>> _handlers =
            new Dictionary<string, List<(WeakReference, MethodInfo)>>();

        /// <summary>
        /// A null or blank event name is not checked here and simply becomes its own key, where the
        /// toolkit throws ArgumentNullException for it.
        /// </summary>
        public void AddEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
            if (handler == null)
                throw new ArgumentNullException(nameof(handler));
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(eventName, out var list))
                    _handlers[eventName] = list = new List<(WeakReference, MethodInfo)>();
                foreach (var single in handler.GetInvocationList())
                    list.Add((single.Target == null ? null : new WeakReference(single.Target), single.Method));
            }
        }

        public void RemoveEventHandler(Delegate handler, [CallerMemberName] string eventName = "")
        {
            // A null handler returns quietly in this stub, while the toolkit throws
            // ArgumentNullException for it, as Add does here.
            if (handler == null)
                return;
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(eventName, out var list))
                    return;
                foreach (var single in handler.GetInvocationList())
                {
                    var index = list.FindIndex(h => h.Method == single.Method && h.Target?.Target == single.Target);
                    if (index >= 0)
                        list.RemoveAt(index);
                }
            }
        }

        public void RaiseEvent(object sender, object eventArgs, string eventName) =>
            Raise(eventName, new[] { sender, eventArgs });

        public void RaiseEvent(string eventName) => Raise(eventName, Array.Empty<object>());

        private void Raise(string eventName, object[] arguments)
        {
            List<(object Target, MethodInfo Method)> live = new List<(object, MethodInfo)>();
            lock (_handlers)
            {
                if (!_handlers.TryGetValue(eventName, out var list))
                    return;
                list.RemoveAll(h => h.Target != null && !h.Target.IsAlive);
                foreach (var (target, method) in list)
                    live.Add((target?.Target, method));
            }
            foreach (var (target, method) in live)
                method.Invoke(target, arguments);
        }
    }

    /// <summary>The same for handlers of EventHandler&lt;TEventArgs&gt;; TEventArgs need not be an EventArgs.</summary>
    public class WeakEventManager<TEventArgs>
    {
        private readonly DelegateWeakEventManager _manager = new DelegateWeakEventManager();

        public void AddEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "") =>
            _manager.AddEventHandler(handler, eventName);

        public void RemoveEventHandler(EventHandler<TEventArgs> handler, [CallerMemberName] string eventName = "") =>
            _manager.RemoveEventHandler(handler, eventName);

        public void RaiseEvent(object sender, TEventArgs eventArgs, string eventName) =>
            _manager.RaiseEvent(sender, eventArgs, eventName);
    }

    public static class WeakEventManagerExtensions
    {
        public static void RaiseEvent(this Xamarin.Forms.WeakEventManager weakEventManager, object sender, object eventArgs, string eventName) =>
            weakEventManager.HandleEvent(sender, eventArgs, eventName);
    }
}
