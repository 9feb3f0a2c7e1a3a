/*
 * Runs a fixed number of PageRank-style iterations in which the transition matrix is stored as
 * stacked row blocks in a three-dimensional array G[block, row, col]. Run multiplies each block by
 * its slice of the current vector. Sumq adds the per-block partial vectors into the next vector,
 * and Printq shows the parts beside their sum.
 */
using System;

namespace Pagerank {
    public class PageRankEx {
        public float[,,] G;
        public float[] q0;

        public PageRankEx(float[,,] G) {
            this.G = G;
            Initq0(G);
        }

        public PageRankEx(float[,,] G,float[] q0) {
            this.G = G;
            this.q0 = q0;
        }

        private void Initq0(float[,,] G) {
            int size = G.GetLength(2);
            // The default start vector has one entry per column, each set to 1.
            q0 = new float[size];
            for (int i = 0; i < size; i++)
                q0[i] = 1f;
        }

        public void Run(int x) {
            float[] qn = (float[])q0.Clone();
            int size = q0.Length;

            // Exactly x passes run, with no convergence test; a zero or negative x prints nothing.
            for (int i = 0; i < x; i++) {
                int pos = 0;
                float[,] qResults = new float[G.GetLength(0), size];
                for (int j = 0; j < G.GetLength(0); j++) {
                    for (int col = 0; col < size; col++) {
                        float result = 0;
                        for (int row = 0; row < G.GetLength(1); row++) {
                            // Block j reads the vector slice starting at pos, so the vector must
                            // hold at least blocks times rows entries. In TestPREx, column 3 gets
                            // 1·0.33333334 + 1·0.5 from block 0 and 1·1 + 1·0 from block 1, which
                            // sums to about 1.8333.
                            result += qn[pos + row]*G[j, row, col];
                        }
                        qResults[j, col] = result;
                    }
                    pos += G.GetLength(1);
                }
                qn = Sumq(qResults);
                Printq(qResults, qn, i);
            }
        }

        private float[] Sumq(float[,] qParts) {
            int size = qParts.GetLength(1);
            float[] q = new float[size];
            for (int j = 0; j < size; j++) {
                for (int i = 0; i < qParts.GetLength(0); i++)
                    q[j] += qParts[i, j];
            }
            return q;
        }

        protected void Printq(float[] qn, int n) {
            Console.WriteLine("Result for q{0}", n + 1);
            for (int i = 0; i < qn.Length; i++) {
                Console.WriteLine("\t{0}", qn[i]);
            }
        }

        protected void Printq(float[,] qParts, float[] qn, int n) {
            Console.WriteLine("Result for q{0}", n + 1);
            for (int i = 0; i < qn.Length; i++) {
                for (int j = 0; j < qParts.GetLength(0); j++) {
                    Console.Write("\t{0}", qParts[j, i]);
                }
                Console.WriteLine("\tResult {0}", qn[i]);
            }
        }

        public static void TestPREx() {
            float[] q0 ={1, 1, 1, 1};
            float[,,] G ={ { {0,0.33333334f,0.33333334f,0.33333334f}, {0,0,0.5f,0.5f} }
                         , { {0,0,0,1}, {0,1,0,0} }};
            PageRankEx p = new PageRankEx(G, q0);
            p.Run(40);
            Console.ReadLine();
        }
    }
}
