using System;

namespace LinearAlgebra
{
    /// <summary>
    /// A matrix of doubles, as DistortionCalcHelp uses it to solve its 6 x 6 systems by Cramer's
    /// rule.
    /// </summary>
    public class Matrix
    {
        private double[,] values;

        public Matrix(double[,] values)
        {
            this.values = values;
        }

        /// <summary>
        /// Determinant by Gaussian elimination with partial pivoting, on a copy. A matrix that is
        /// not square has none.
        /// </summary>
        public double Det()
        {
            int n = values.GetLength(0);
            if (n != values.GetLength(1))
                throw new InvalidOperationException("Det needs a square matrix");
            double[,] a = (double[,])values.Clone();
            double det = 1.0;
            for (int col = 0; col < n; col++)
            {
                int pivot = col;
                for (int row = col + 1; row < n; row++)
                    if (Math.Abs(a[row, col]) > Math.Abs(a[pivot, col])) pivot = row;
                if (a[pivot, col] == 0.0) return 0.0;
                if (pivot != col)
                {
                    for (int k = 0; k < n; k++)
                    {
                        double t = a[col, k]; a[col, k] = a[pivot, k]; a[pivot, k] = t;
                    }
                    det = -det;
                }
                det *= a[col, col];
                for (int row = col + 1; row < n; row++)
                {
                    double f = a[row, col] / a[col, col];
                    for (int k = col; k < n; k++) a[row, k] -= f * a[col, k];
                }
            }
            return det;
        }
    }
}
