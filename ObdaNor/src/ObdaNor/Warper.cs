namespace ObdaNor
{
    /// <summary>
    /// Four-point perspective warp: maps the quadrilateral given to setSource onto the one given
    /// to setDestination. Both take the corners in the callers' order: top-left, top-right,
    /// bottom-left, bottom-right, each as an x, y pair.
    /// </summary>
    public class Warper
    {
        private float[] srcX = new float[4], srcY = new float[4];
        private float[] dstX = new float[4], dstY = new float[4];
        private double[,] warpMat = new double[3, 3];
        private bool dirty = true;

        public void setSource(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3)
        {
            srcX = new float[] { x0, x1, x2, x3 };
            srcY = new float[] { y0, y1, y2, y3 };
            dirty = true;
        }

        public void setDestination(float x0, float y0, float x1, float y1, float x2, float y2, float x3, float y3)
        {
            dstX = new float[] { x0, x1, x2, x3 };
            dstY = new float[] { y0, y1, y2, y3 };
            dirty = true;
        }

        /// <summary>Source quad -> unit square -> destination quad.</summary>
        public void computeWarp()
        {
            double[,] srcMat = squareToQuad(srcX, srcY);
            double[,] dstMat = squareToQuad(dstX, dstY);
            warpMat = multiply(dstMat, invert(srcMat));
            dirty = false;
        }

        public void warp(float x, float y, ref float wx, ref float wy)
        {
            if (dirty) computeWarp();
            double px = warpMat[0, 0] * x + warpMat[0, 1] * y + warpMat[0, 2];
            double py = warpMat[1, 0] * x + warpMat[1, 1] * y + warpMat[1, 2];
            double pw = warpMat[2, 0] * x + warpMat[2, 1] * y + warpMat[2, 2];
            wx = (float)(px / pw);
            wy = (float)(py / pw);
        }

        /// <summary>
        /// Projective map of the unit square (0,0) (1,0) (0,1) (1,1) onto the corners x[i], y[i]
        /// (same order), as a 3x3 matrix acting on the column vector (u, v, 1).
        /// </summary>
        private static double[,] squareToQuad(float[] x, float[] y)
        {
            // Walk the corners around the quad: top-left, top-right, bottom-right, bottom-left.
            double x0 = x[0], y0 = y[0], x1 = x[1], y1 = y[1], x2 = x[3], y2 = y[3], x3 = x[2], y3 = y[2];
            double sx = x0 - x1 + x2 - x3;
            double sy = y0 - y1 + y2 - y3;
            double g = 0, h = 0;
            if (sx != 0 || sy != 0)
            {
                double dx1 = x1 - x2, dx2 = x3 - x2, dy1 = y1 - y2, dy2 = y3 - y2;
                double den = dx1 * dy2 - dx2 * dy1;
                g = (sx * dy2 - dx2 * sy) / den;
                h = (dx1 * sy - sx * dy1) / den;
            }
            return new double[,] {
                { x1 - x0 + g * x1, x3 - x0 + h * x3, x0 },
                { y1 - y0 + g * y1, y3 - y0 + h * y3, y0 },
                { g, h, 1 } };
        }

        private static double[,] invert(double[,] m)
        {
            double[,] r = new double[3, 3];
            r[0, 0] = m[1, 1] * m[2, 2] - m[1, 2] * m[2, 1];
            r[0, 1] = m[0, 2] * m[2, 1] - m[0, 1] * m[2, 2];
            r[0, 2] = m[0, 1] * m[1, 2] - m[0, 2] * m[1, 1];
            r[1, 0] = m[1, 2] * m[2, 0] - m[1, 0] * m[2, 2];
            r[1, 1] = m[0, 0] * m[2, 2] - m[0, 2] * m[2, 0];
            r[1, 2] = m[0, 2] * m[1, 0] - m[0, 0] * m[1, 2];
            r[2, 0] = m[1, 0] * m[2, 1] - m[1, 1] * m[2, 0];
            r[2, 1] = m[0, 1] * m[2, 0] - m[0, 0] * m[2, 1];
            r[2, 2] = m[0, 0] * m[1, 1] - m[0, 1] * m[1, 0];
            double det = m[0, 0] * r[0, 0] + m[0, 1] * r[1, 0] + m[0, 2] * r[2, 0];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] /= det;
            return r;
        }

        private static double[,] multiply(double[,] a, double[,] b)
        {
            double[,] r = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    r[i, j] = a[i, 0] * b[0, j] + a[i, 1] * b[1, j] + a[i, 2] * b[2, j];
            return r;
        }
    }
}
