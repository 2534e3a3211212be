using System;

namespace weldarel.model
{
	/// <summary>
	/// Overlap test of two axis-aligned ellipses. Space is scaled so the first ellipse becomes the
	/// unit circle; they overlap when the second one holds its centre or comes within 1 of it. The
	/// nearest point of the second ellipse is found by iterating its parameter (iterations steps).
	/// </summary>
	public class EllipseCollision
	{
		private int iterations;

		public EllipseCollision(int iterations)
		{
			this.iterations = iterations;
		}

		/// <summary>
		/// (X, Y) with half axes A, B against (x, y) with half axes a, b.
		/// </summary>
		public bool collide(float X, float Y, float A, float B, float x, float y, float a, float b)
		{
			// The first ellipse's centre, seen from the second one, in the scaled space.
			double px = (X - x) / A, py = (Y - y) / B;
			double ea = a / A, eb = b / B;
			if (px * px / (ea * ea) + py * py / (eb * eb) <= 1)
			{
				return true;
			}
			double qx = Math.Abs(px), qy = Math.Abs(py);
			double tx = 0.70710678, ty = 0.70710678;
			for (int i = 0; i < iterations; i++)
			{
				double cx = ea * tx, cy = eb * ty;
				double ex = (ea * ea - eb * eb) * tx * tx * tx / ea;
				double ey = (eb * eb - ea * ea) * ty * ty * ty / eb;
				double rx = cx - ex, ry = cy - ey;
				double dx = qx - ex, dy = qy - ey;
				double r = Math.Sqrt(rx * rx + ry * ry), q = Math.Sqrt(dx * dx + dy * dy);
				tx = Math.Min(1, Math.Max(0, (dx * r / q + ex) / ea));
				ty = Math.Min(1, Math.Max(0, (dy * r / q + ey) / eb));
				double t = Math.Sqrt(tx * tx + ty * ty);
				tx /= t;
				ty /= t;
			}
			double nx = qx - ea * tx, ny = qy - eb * ty;
			return nx * nx + ny * ny <= 1;
		}
	}
}
