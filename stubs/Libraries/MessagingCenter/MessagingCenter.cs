// Stand-in for Microsoft.Maui.Controls.MessagingCenter, which MAUI 10 made internal.
// Subscribers get, on the sender's thread, each message sent under their message name by a
// sender of their sender type (and from their source only, when they gave one). A subscriber is
// held weakly: once it is collected its subscriptions lapse.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace CALMEDOR.Stubs
{
    /// <summary>
    /// Unlike MAUI's MessagingCenter, this stub is a static class with no Instance and no
    /// Unsubscribe. A subscription ends only when its subscriber is garbage-collected, and it is
    /// dropped from the list at the next Send that matches it.
    /// </summary>
    public static class MessagingCenter
    {
        sealed class Subscription
        {
            public WeakReference<object> Subscriber;
            public Type SenderType;
            public Type ArgsType;
            public string Message;
            public object Source;
            // A callback on the subscriber itself keeps only its method, so the subscriber can be
            // collected; any other callback is kept as it is.
            public MethodInfo Method;
            public Delegate Callback;

            public bool TryInvoke(object sender, object args)
            {
                if (!Subscriber.TryGetTarget(out var subscriber))
                    return false;
                var arguments = ArgsType == null ? new[] { sender } : new[] { sender, args };
                try
                {
                    if (Callback != null)
                        Callback.DynamicInvoke(arguments);
                    else
                        Method.Invoke(subscriber, arguments);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
                return true;
            }
        }

        static readonly List<Subscription> subscriptions = new List<Subscription>();

        public static void Send<TSender>(TSender sender, string message) where TSender : class =>
            Deliver(sender, typeof(TSender), message, null, null);

        public static void Send<TSender, TArgs>(TSender sender, string message, TArgs args) where TSender : class =>
            Deliver(sender, typeof(TSender), message, typeof(TArgs), args);

        public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback, TSender source = null) where TSender : class =>
            Add(subscriber, message, callback, typeof(TSender), null, source);

        public static void Subscribe<TSender, TArgs>(object subscriber, string message, Action<TSender, TArgs> callback, TSender source = null) where TSender : class =>
            Add(subscriber, message, callback, typeof(TSender), typeof(TArgs), source);

        static void Add(object subscriber, string message, Delegate callback, Type senderType, Type argsType, object source)
        {
            ArgumentNullException.ThrowIfNull(subscriber);
            ArgumentNullException.ThrowIfNull(message);
            ArgumentNullException.ThrowIfNull(callback);
            var onSubscriber = ReferenceEquals(callback.Target, subscriber);
            var subscription = new Subscription
            {
                Subscriber = new WeakReference<object>(subscriber),
                SenderType = senderType,
                ArgsType = argsType,
                Message = message,
                Source = source,
                Method = onSubscriber ? callback.Method : null,
                Callback = onSubscriber ? null : callback
            };
            lock (subscriptions)
                subscriptions.Add(subscription);
        }

        static void Deliver(object sender, Type senderType, string message, Type argsType, object args)
        {
            ArgumentNullException.ThrowIfNull(sender);
            ArgumentNullException.ThrowIfNull(message);
            List<Subscription> matching;
            lock (subscriptions)
                matching = subscriptions.Where(s => s.Message == message && s.SenderType == senderType && s.ArgsType == argsType
                    && (s.Source == null || ReferenceEquals(s.Source, sender))).ToList();
            foreach (var subscription in matching)
            {
                if (!subscription.TryInvoke(sender, args))
                    lock (subscriptions)
                        subscriptions.Remove(subscription);
            }
        }
    }
}
