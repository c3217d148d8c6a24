namespace me.load.unity.cosmo {
	/// <summary>
	/// A cell of the map: X along x, Y along z.
	/// </summary>
	public struct Point {
		public int X;
		public int Y;

		public Point(int x, int y) {
			X = x;
			Y = y;
		}

		public static bool operator ==(Point a, Point b) {
			return a.X == b.X && a.Y == b.Y;
		}

		public static bool operator !=(Point a, Point b) {
			return !(a == b);
		}

		public override bool Equals(object obj) {
			return obj is Point && this == (Point)obj;
		}

		public override int GetHashCode() {
			return X * 397 ^ Y;
		}
	}
}
