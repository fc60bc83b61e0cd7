namespace emulator.graphics3D
{
	/// <summary>
	/// A quaternion (dvy, dvz, dwa, dwb) = (x, y, z, w), w the scalar part: rotations of Matrix4 and the
	/// SLERP/SQUAD keyframes of javax.microedition.m3g.KeyframeSequence.
	/// </summary>
	public sealed class Quaternion : java.lang.Object
	{
		public float dvy;

		public float dvz;

		public float dwa;

		public float dwb;

		/// <summary>The identity rotation.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Quaternion()
			: base()
		{
			this.dwb = 1f;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Quaternion(Quaternion q)
			: base()
		{
			this.a(q);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Quaternion(float x, float y, float z, float w)
			: base()
		{
			this.dvy = x;
			this.dvz = y;
			this.dwa = z;
			this.dwb = w;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Quaternion(float[] value)
			: base()
		{
			this.a(value);
		}

		/// <summary>Normalizes to unit length (a zero quaternion becomes the identity).</summary>
		public void a()
		{
			float length = (float)global::System.Math.Sqrt(this.dvy * this.dvy + this.dvz * this.dvz + this.dwa * this.dwa + this.dwb * this.dwb);
			if (length == 0f)
			{
				this.dvy = this.dvz = this.dwa = 0f;
				this.dwb = 1f;
				return;
			}
			this.a(1f / length);
		}

		/// <summary>Copies q.</summary>
		public void a(Quaternion q)
		{
			this.dvy = q.dvy;
			this.dvz = q.dvz;
			this.dwa = q.dwa;
			this.dwb = q.dwb;
		}

		/// <summary>Copies (x, y, z, w) from value[0..3].</summary>
		public void a(float[] value)
		{
			this.dvy = value[0];
			this.dvz = value[1];
			this.dwa = value[2];
			this.dwb = value[3];
		}

		/// <summary>Multiplies all four components by s.</summary>
		public void a(float s)
		{
			this.dvy *= s;
			this.dvz *= s;
			this.dwa *= s;
			this.dwb *= s;
		}

		/// <summary>The rotation of angle degrees about the axis (x, y, z).</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void a(float angle, float x, float y, float z)
		{
			float length = (float)global::System.Math.Sqrt(x * x + y * y + z * z);
			if (angle == 0f || length == 0f)
			{
				this.dvy = this.dvz = this.dwa = 0f;
				this.dwb = 1f;
				return;
			}
			double half = angle * global::System.Math.PI / 360.0;
			float s = (float)global::System.Math.Sin(half) / length;
			this.dvy = x * s;
			this.dvz = y * s;
			this.dwa = z * s;
			this.dwb = (float)global::System.Math.Cos(half);
		}

		/// <summary>this = log(p^-1 q), the rotation from p to q (the shorter way) as a pure quaternion.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void a(Quaternion p, Quaternion q)
		{
			float norm = p.dvy * p.dvy + p.dvz * p.dvz + p.dwa * p.dwa + p.dwb * p.dwb;
			Quaternion inverse = new Quaternion(-p.dvy / norm, -p.dvz / norm, -p.dwa / norm, p.dwb / norm);
			inverse.b(q);
			if (inverse.dwb < 0f)
			{
				inverse.a(-1f);
			}
			this.a(inverse);
			this.Log();
		}

		/// <summary>Spherical linear interpolation from p (s = 0) to q (s = 1), along the shorter arc.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void a(float s, Quaternion p, Quaternion q)
		{
			float qx = q.dvy, qy = q.dvz, qz = q.dwa, qw = q.dwb;
			float cos = p.dvy * qx + p.dvz * qy + p.dwa * qz + p.dwb * qw;
			if (cos < 0f)
			{
				cos = -cos;
				qx = -qx;
				qy = -qy;
				qz = -qz;
				qw = -qw;
			}
			float from;
			float to;
			if (cos > 0.9999f)
			{
				from = 1f - s;
				to = s;
			}
			else
			{
				double theta = global::System.Math.Acos(cos);
				double sin = global::System.Math.Sin(theta);
				from = (float)(global::System.Math.Sin((1f - s) * theta) / sin);
				to = (float)(global::System.Math.Sin(s * theta) / sin);
			}
			this.dvy = from * p.dvy + to * qx;
			this.dvz = from * p.dvz + to * qy;
			this.dwa = from * p.dwa + to * qz;
			this.dwb = from * p.dwb + to * qw;
			if (cos > 0.9999f)
			{
				this.a();
			}
		}

		/// <summary>Spherical quadrangle interpolation from q0 (s = 0) to q1 (s = 1) with the control points qa and qb.</summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public void a(float s, Quaternion q0, Quaternion qa, Quaternion qb, Quaternion q1)
		{
			Quaternion outer = new Quaternion();
			outer.a(s, q0, q1);
			Quaternion inner = new Quaternion();
			inner.a(s, qa, qb);
			this.a(2f * s * (1f - s), outer, inner);
		}

		/// <summary>this = this * q.</summary>
		public void b(Quaternion q)
		{
			float x = this.dwb * q.dvy + this.dvy * q.dwb + this.dvz * q.dwa - this.dwa * q.dvz;
			float y = this.dwb * q.dvz - this.dvy * q.dwa + this.dvz * q.dwb + this.dwa * q.dvy;
			float z = this.dwb * q.dwa + this.dvy * q.dvz - this.dvz * q.dvy + this.dwa * q.dwb;
			float w = this.dwb * q.dwb - this.dvy * q.dvy - this.dvz * q.dvz - this.dwa * q.dwa;
			this.dvy = x;
			this.dvz = y;
			this.dwa = z;
			this.dwb = w;
		}

		/// <summary>this = this + q.</summary>
		public void c(Quaternion q)
		{
			this.dvy += q.dvy;
			this.dvz += q.dvz;
			this.dwa += q.dwa;
			this.dwb += q.dwb;
		}

		/// <summary>this = this - q.</summary>
		public void d(Quaternion q)
		{
			this.dvy -= q.dvy;
			this.dvz -= q.dvz;
			this.dwa -= q.dwa;
			this.dwb -= q.dwb;
		}

		/// <summary>this = exp(q) of the pure quaternion q (its scalar part is ignored).</summary>
		public void e(Quaternion q)
		{
			float x = q.dvy, y = q.dvz, z = q.dwa;
			double theta = global::System.Math.Sqrt(x * x + y * y + z * z);
			float s = theta > 1e-6 ? (float)(global::System.Math.Sin(theta) / theta) : 1f;
			this.dvy = x * s;
			this.dvz = y * s;
			this.dwa = z * s;
			this.dwb = (float)global::System.Math.Cos(theta);
		}

		/// <summary>this = log(this) of a unit quaternion: (axis * half angle, 0).</summary>
		private void Log()
		{
			double length = global::System.Math.Sqrt(this.dvy * this.dvy + this.dvz * this.dvz + this.dwa * this.dwa);
			float s = length > 1e-6 ? (float)(global::System.Math.Atan2(length, this.dwb) / length) : 1f;
			this.dvy *= s;
			this.dvz *= s;
			this.dwa *= s;
			this.dwb = 0f;
		}
	}
}
