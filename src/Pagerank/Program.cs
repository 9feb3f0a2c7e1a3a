/*
 * Runs both PageRank implementations one after the other, printing a label before each, then waits
 * for input before exiting.
 */
using System;
using DotNetMatrix;

namespace Pagerank {
    class Program {
        static void Main(string[] args) {
            Console.WriteLine("第一种方法:");
            PageRank pr = new PageRank();
            pr.Rank();
            Console.WriteLine("第二种方法:");
            Console.WriteLine("PagerankMapReduce");
            PagerankMapReduce pr1 = new PagerankMapReduce();
            pr1.Rank();
            Console.Read();
        }
    }
}
