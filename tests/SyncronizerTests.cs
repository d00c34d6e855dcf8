/*
 * Uses timed task waits to check that a held lock keeps a second thread out until released, and
 * that Wait blocks until its condition holds and then returns the callback's result.
 */
using Extension.Syncronization;
using System.Threading.Tasks;
using Xunit;

namespace SyncronizationTest.Tests
{
    public class SyncronizerTests
    {
        [Fact]
        public void LockLetsOneThreadInAtATime()
        {
            var member = new SyncronizationMember<int>(0);
            var held = member.Lock();
            var other = Task.Run(() => member.Lock().Dispose());
            Assert.False(other.Wait(200));
            held.Dispose();
            Assert.True(other.Wait(5000));
        }

        [Fact]
        public void WaitReturnsCallbackResultOnceConditionHolds()
        {
            var member = new SyncronizationMember<int[]>(new int[1]);
            var waiting = Task.Run(() => Syncronizer.Wait(member, m => m[0] == 1, m => m[0] + 6));
            Assert.False(waiting.Wait(200));
            // The change is made under Lock, so disposing it pulses the waiter; the callback then
            // returns 1 + 6 = 7.
            using (member.Lock())
            {
                member.Member[0] = 1;
            }
            Assert.True(waiting.Wait(5000));
            Assert.Equal(7, waiting.Result);
        }
    }
}
