// Stand-in for the DotNetMatrix library (not served by NuGet): only the members that PageRank.Rank() calls.
namespace DotNetMatrix {
    public class GeneralMatrix {
        public double[][] Array { get; }

        public GeneralMatrix(double[][] array) {
            Array = array;
        }

        public GeneralMatrix Multiply(double s) {
            double[][] c = new double[Array.Length][];
            for (int i = 0; i < Array.Length; i++) {
                c[i] = new double[Array[i].Length];
                for (int j = 0; j < Array[i].Length; j++)
                    c[i][j] = Array[i][j] * s;
            }
            return new GeneralMatrix(c);
        }

        /// <summary>
        /// The library throws when this matrix's column count differs from b's row count; this stub
        /// checks nothing and just sums over b's rows.
        /// </summary>
        public GeneralMatrix Multiply(GeneralMatrix b) {
            double[][] c = new double[Array.Length][];
            for (int i = 0; i < Array.Length; i++) {
                c[i] = new double[b.Array[0].Length];
                for (int j = 0; j < c[i].Length; j++)
                    for (int k = 0; k < b.Array.Length; k++)
                        c[i][j] += Array[i][k] * b.Array[k][j];
            }
            return new GeneralMatrix(c);
        }

        public static GeneralMatrix operator +(GeneralMatrix a, GeneralMatrix b) {
            double[][] c = new double[a.Array.Length][];
            for (int i = 0; i < c.Length; i++) {
                c[i] = new double[a.Array[i].Length];
                for (int j = 0; j < c[i].Length; j++)
                    c[i][j] = a.Array[i][j] + b.Array[i][j];
            }
            return new GeneralMatrix(c);
        }
    }
}
