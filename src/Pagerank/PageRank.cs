/*
 * Computes PageRank for a fixed five-node link graph by power iteration, using DotNetMatrix dense
 * matrices. The constructor fills three jagged arrays that Rank later wraps: the link matrix S, an
 * all-ones matrix U and a starting column vector. Rank builds the damped matrix G from these
 * arrays. It then multiplies G into the vector until no entry moves by EPS or more, and prints
 * each stage through PrintMatrix.
 */
using System;
using DotNetMatrix;

namespace Pagerank {
    public class PageRank {
        /// <summary>
        /// This is the convergence tolerance: iteration stops once every entry of the new vector
        /// differs from the previous one by less than this.
        /// </summary>
        const double EPS = 0.000001;
        /// <summary>
        /// This is the damping factor; with five nodes, the teleport share added to each G entry is
        /// (1 - 0.85) / 5 = 0.03.
        /// </summary>
        const double A = 0.85;
        const int NODE_COUNT = 5;
        double[][] _matrix;
        double[][] _oneMatrix;
        double[][] _orgMatrix;

        public PageRank() {
            InitMatrix();
        }

        private void InitMatrix() {
            // Column j holds node j's outgoing links split evenly, so each column sums to 1; for
            // example, node 0 links to nodes 1 to 4 at 0.25 each.
            double[,] nodes ={ {0,0.5,0.5,0,0.5},
                                        {0.25,0,0,0,0},
                                        {0.25,0,0,1,0.5},
                                        {0.25,0.5,0.5,0,0},
                                        {0.25,0,0,0,0} };
            _matrix = new double[NODE_COUNT][];
            _oneMatrix = new double[NODE_COUNT][];
            _orgMatrix = new double[NODE_COUNT][];
            for(int i = 0; i < NODE_COUNT; i++)
            {
                _matrix[i]= new double[NODE_COUNT];
                _oneMatrix[i] = new double[NODE_COUNT];
                // The start vector is a single column; every entry is 1/5 = 0.2, so it sums to 1.
                _orgMatrix[i] = new double[1];
                for (int j = 0; j < NODE_COUNT; j++)
                {
                    _matrix[i][j] = nodes[i, j];
                    _oneMatrix[i][j] = 1;
                    _orgMatrix[i][0] = 1.0 / NODE_COUNT;
                }
            }
        }

        public void MapReduceRank() {
            new PagerankMapReduce().Rank();
        }

        public void Rank() {
            GeneralMatrix sMatrix = new GeneralMatrix(_matrix);
            GeneralMatrix oneMatrix = new GeneralMatrix(_oneMatrix);
            GeneralMatrix orgMatrix = new GeneralMatrix(_orgMatrix);
            Console.WriteLine("S Matrix is:");
            PrintMatrix(sMatrix.Array);
            Console.WriteLine("U Matrix is:");
            PrintMatrix(oneMatrix.Array);
            // Each G entry is 0.85 times the S entry plus 0.03; for S[1][0] = 0.25 that gives
            // 0.2125 + 0.03 = 0.2425.
            GeneralMatrix Gmatrix = sMatrix.Multiply(A) + oneMatrix.Multiply((1 - A) / NODE_COUNT);
            Console.WriteLine("Algorithm is :G=aS+((1-a)*1/n)*U");
            Console.WriteLine("G Matrix is:");
            PrintMatrix(Gmatrix.Array);
            GeneralMatrix qNMatrix = null;
            int interCount = 0;
            bool bResult = false;
            while (!bResult) {               
                GeneralMatrix qResult = null;
                // On the first pass the start vector serves as the previous vector, so the check
                // compares G·q0 with q0.
                if (interCount == 0) {
                    qNMatrix = orgMatrix;
                    qResult = Gmatrix.Multiply(orgMatrix);
                }
                else {
                    qResult = Gmatrix.Multiply(qNMatrix);
                }
                bResult = true;
                for (int i = 0; i < _orgMatrix.Length; i++) {
                    for (int j = 0; j < _orgMatrix[j].Length; j++) {
                        if (Math.Abs(qNMatrix.Array[i][j] - qResult.Array[i][j]) >= EPS) {
                            bResult = false;
                            break;
                        }
                    }
                    if (!bResult)
                        break;
                }
                // This assignment comes after the check, so the printed vector is the newest
                // product and interCount equals the number of multiplications.
                qNMatrix = qResult;
                interCount++;
            }
            Console.WriteLine("InterCount is [{0}],The Result is:", interCount);
            PrintMatrix(qNMatrix.Array);
        }

        public void PrintMatrix(double[][] matrix, int align = 8) {
            // Builds a composite format such as "{0,8}", which right-aligns each value in a field
            // of align characters.
            string format = string.Format("{0}0,{1}{2}", "{", align, "}");
            for (int j = 0; j < matrix.Length; j++) {
                Console.Write("[");
                int col = matrix[j].Length;
                for (int i = 0; i < col; i++) {
                    Console.Write(string.Format(format, matrix[j][i]));
                    if (i == col - 1)
                        Console.Write("]");
                    else
                        Console.Write(" ");
                }
                Console.WriteLine();
            }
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
