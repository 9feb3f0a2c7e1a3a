/*
 * Computes the same five-node PageRank with plain arrays, applying damping per entry instead of
 * building G: each new entry is 0.85 times its linked sum plus 0.03. It iterates until no entry
 * changes by more than EPS, then prints the count and the vector.
 */
using System;

namespace Pagerank {
    public class PagerankMapReduce {
        const double EPS = 0.000001;
        const double A = 0.85;
        const int NODE_COUNT = 5;

        public void Rank() {
            double[,] G ={ {0,0.5,0.5,0,0.5},
                                        {0.25,0,0,0,0},
                                        {0.25,0,0,1,0.5},
                                        {0.25,0.5,0.5,0,0},
                                        {0.25,0,0,0,0} };
            // The vector starts from all zeros, so the first pass gives 0.03 for every node.
            double[] q = { 0, 0, 0, 0, 0 } ;
            bool bResult = false;
            int interCount = 1;
            while (!bResult) {
                double[] qr = new double[] { 0, 0, 0, 0, 0 };
                for (int row = 0; row < NODE_COUNT; row++) {
                    for (int col = 0; col < NODE_COUNT; col++) {
                        qr[row] += G[row, col] * q[col];
                    }
                    qr[row] = qr[row]*A + (1 - A) / NODE_COUNT;
                }
                bResult = true;
                for (int i = 0; i < q.Length; i++) {
                    if (Math.Abs(q[i] - qr[i]) > EPS) {
                        bResult = false;
                        break;
                    }
                }
                // q is only overwritten while not converged, so the printed vector is the one
                // before the final within-EPS result.
                if (!bResult) {
                    for (int i = 0; i < qr.Length; i++) {
                        q[i] = qr[i];
                    }
                }
                // The counter starts at 1 and grows once per pass, so after k passes it reads k +
                // 1.
                interCount++;
            }
            Console.WriteLine("InterCount:{0}", interCount);
            PrintArray(q);
        }

        public void PrintArray(double[] row) {
            int nCol = row.Length;
            Console.Write("[");
            for (int i = 0; i < nCol; i++) {
                Console.Write(string.Format("{0,8}", row[i]));
                if (i == nCol - 1)
                    Console.Write("]");
                else
                    Console.Write(" ");
            }
            Console.WriteLine();
        }
    }
}
