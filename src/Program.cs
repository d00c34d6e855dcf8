/*
 * Empties a 1000-item list from ten concurrent workers and waits for it to become empty. Each
 * worker is started with BeginInvoke and removes items one at a time, each removal inside a using
 * block around the wrapper's Lock().
 */
using Extension.Syncronization;
using System;
using System.Collections.Generic;
using System.Threading;

namespace SyncronizationTest
{
    class Program
    {
        static void Main(string[] args)
        {
            var list = new List<int>();
            for (int i = 0; i < 1000; i++)
            {
                list.Add(i);
            }

            var listMember = new SyncronizationMember<List<int>>(list);

            // Ten workers times 100 removals equals exactly the 1000 items added above, so Count
            // reaches 0 without any RemoveAt on an empty list.
            for (int i = 0; i < 10; i++)
            {
                Func<bool> threadFunc = () =>
                {
                    for (int j = 0; j < 100; j++)
                    {
                        Thread.Sleep(20);
                        using (listMember.Lock())
                        {
                            listMember.Member.RemoveAt(0);
                        }
                    }
                    return false;
                };

                threadFunc.BeginInvoke(null, null);
            }

            Console.WriteLine("Start Waiting");

            Syncronizer.Wait<List<int>>(listMember, (m) => m.Count == 0, (m) =>
            {
                Console.WriteLine("End of waiting");
                return 0;
            });

            Console.ReadKey();
        }
    }
}
