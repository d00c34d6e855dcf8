/*
 * Guards a value with a monitor so threads can block until a condition on it holds. Wait takes the
 * lock, sleeps in Monitor.Wait until its condition passes, then runs the callback while still
 * holding the lock.
 */
using System;
using System.Threading;

namespace Extension.Syncronization
{
    public class SyncronizationMember<T>
    {
        public SyncronizationMember(T member)
        {
            Member = member;
        }

        public T Member { get; }

        public IDisposable Lock()
        {
            Monitor.Enter(this);
            return new Handle(this);
        }

        class Handle : IDisposable
        {
            readonly object owner;

            public Handle(object owner)
            {
                this.owner = owner;
            }

            public void Dispose()
            {
                // Waking every waiter before the release lets each Wait loop retest its condition
                // after any change.
                Monitor.PulseAll(owner);
                Monitor.Exit(owner);
            }
        }
    }

    public static class Syncronizer
    {
        public static int Wait<T>(SyncronizationMember<T> member, Func<T, bool> condition, Func<T, int> callback)
        {
            using (member.Lock())
            {
                while (!condition(member.Member))
                {
                    Monitor.Wait(member);
                }
                return callback(member.Member);
            }
        }
    }
}
