/*
 * Stores a fixed number of keyframes, each a time plus a vector of components, and samples them at
 * any time by step, linear, slerp, spline or squad interpolation. setDuration, setKeyframe and
 * setValidRange mark the sequence invalid; getSampleFrame then calls Validate, which checks
 * duration and key order and has UpdateTangents precompute spline tangents or squad controls. The
 * active range from validFirst to validLast is walked cyclically through NextIndex and
 * PreviousIndex. The segment after validLast wraps across duration back to validFirst, and
 * SegmentDuration measures it. In LOOP mode time wraps over duration; in CONSTANT mode it is held
 * at the first and last keys.
 */
using System;
namespace javax.microedition.m3g
{
	public class KeyframeSequence : Object3D
	{
		/// <summary>
		/// Repeat modes: LOOP wraps sampling time over duration, and CONSTANT holds the first or
		/// last value outside the keyed span.
		/// </summary>
		public const int CONSTANT = 192;
		public const int LOOP = 193;
		/// <summary>
		/// Interpolation types run consecutively from 176 to 180, which IsValidInterpolation checks
		/// as a range.
		/// </summary>
		public const int LINEAR = 176;
		public const int SLERP = 177;
		public const int SPLINE = 178;
		public const int SQUAD = 179;
		public const int STEP = 180;
		private int keyframeCount;
		private int componentCount;
		private int interpolation;
		private float[][] keyframes;
		private int[] keyTimes;
		/// <summary>
		/// Active keyframe range. validFirst may exceed validLast, and then the range wraps past
		/// the array end; for example, with 5 keys, first 3 and last 1 visit 3, 4, 0, 1.
		/// </summary>
		private int validFirst;
		private int validLast;
		private int duration;
		private int repeatMode;
		/// <summary>
		/// Set to false after any change to keys, times, duration or range, so that getSampleFrame
		/// runs Validate before its next sample.
		/// </summary>
		private bool valid;
		/// <summary>
		/// Per-key spline tangents, allocated only for SPLINE.
		/// </summary>
		private float[][] tangentsIn;
		private float[][] tangentsOut;
		/// <summary>
		/// Per-key squad control quaternions, allocated only for SQUAD and filled by
		/// ComputeSquadControls.
		/// </summary>
		private emulator.graphics3D.Quaternion[] squadA;
		private emulator.graphics3D.Quaternion[] squadB;
		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public KeyframeSequence(int numKeyframes, int numComponents, int interpolation)
			: base()
		{
			if (numKeyframes < 1 || numComponents < 1 || !IsValidInterpolation(interpolation))
			{
				throw new java.lang.IllegalArgumentException();
			}
			// The rotation types need exactly four components per key.
			if (interpolation == SLERP || interpolation == SQUAD)
			{
				if (numComponents != 4)
				{
					throw new java.lang.IllegalArgumentException();
				}
			}
			keyframeCount = numKeyframes;
			componentCount = numComponents;
			this.interpolation = interpolation;
			keyframes = new float[numKeyframes][];
			for (int i = 0; i < numKeyframes; i++)
			{
				keyframes[i] = new float[numComponents];
			}
			keyTimes = new int[numKeyframes];
			repeatMode = CONSTANT;
			validFirst = 0;
			validLast = keyframeCount - 1;
			// While duration is 0, sampling throws IllegalStateException until setDuration sets a
			// positive value.
			duration = 0;
			valid = false;
			if (this.interpolation == SPLINE)
			{
				tangentsIn = new float[numKeyframes][];
				for (int i = 0; i < numKeyframes; i++)
				{
					tangentsIn[i] = new float[numComponents];
				}
				tangentsOut = new float[numKeyframes][];
				for (int i = 0; i < numKeyframes; i++)
				{
					tangentsOut[i] = new float[numComponents];
				}
				return;
			}
			if (this.interpolation == SQUAD)
			{
				squadA = new emulator.graphics3D.Quaternion[numKeyframes];
				squadB = new emulator.graphics3D.Quaternion[numKeyframes];
				for (int i = 0; i < numKeyframes; i++)
				{
					squadA[i] = new emulator.graphics3D.Quaternion();
					squadB[i] = new emulator.graphics3D.Quaternion();
				}
			}
		}

		public virtual void setDuration(int duration)
		{
			// No check is made here; Validate rejects a non-positive duration at the next sample.
			this.duration = duration;
			valid = false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setKeyframe(int index, int time, float[] value)
		{
			if (null == value)
			{
				throw new java.lang.NullPointerException();
			}
			if (index < 0 || index >= keyframeCount)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			if (time < 0 || value.Length < componentCount)
			{
				// Values beyond the component count are ignored.
				throw new java.lang.IllegalArgumentException();
			}
			keyTimes[index] = time;
			float[] keyframe = keyframes[index];
			// For rotation types, a Quaternion is built from the first four values and a() is
			// called on it. Its dvy, dvz, dwa and dwb fields are stored instead of the raw input.
			if (interpolation == SLERP || interpolation == SQUAD)
			{
				emulator.graphics3D.Quaternion q = new emulator.graphics3D.Quaternion(value[0], value[1], value[2], value[3]);
				q.a();
				keyframe[0] = q.dvy;
				keyframe[1] = q.dvz;
				keyframe[2] = q.dwa;
				keyframe[3] = q.dwb;
			}
			else
			{
				global::System.Array.Copy(value, 0, keyframe, 0, keyframe.Length);
			}
			valid = false;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setRepeatMode(int mode)
		{
			if (mode != CONSTANT && mode != LOOP)
			{
				throw new java.lang.IllegalArgumentException();
			}
			repeatMode = mode;
			// Only the tangent factors depend on the repeat mode. A valid sequence recomputes them
			// now; an invalid one gets them from the next Validate.
			if (valid)
			{
				UpdateTangents();
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual void setValidRange(int first, int last)
		{
			// first and last are checked separately, so first > last is allowed and means a
			// wrapping range.
			if (first < 0 || first >= keyframeCount || last < 0 || last >= keyframeCount)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			validFirst = first;
			validLast = last;
			valid = false;
		}

		public virtual int getComponentCount()
		{
			return componentCount;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal virtual int getSampleFrame(float time, float[] value)
		{
			if (!valid)
			{
				Validate();
			}
			float fc;
			if (repeatMode == LOOP)
			{
				// Maps time into 0 up to duration, including negative input. Example: duration
				// 100, time -30 gives -30 + 100 = 70. A result before the first key gets duration
				// added so it lands in the wrap segment after validLast; with the first key at 20,
				// time 10 becomes 110.
				float wrapped = (time < 0f) ? ((time % duration) + duration) : (time % duration);
				time = wrapped;
				if (wrapped < keyTimes[validFirst])
				{
					time = time + duration;
				}
			}
			else
			{
				if (time < keyTimes[validFirst])
				{
					float[] first = keyframes[validFirst];
					global::System.Array.Copy(first, 0, value, 0, first.Length);
					// Returns the gap until the first key, capped at int.MaxValue once it reaches
					// 2^31.
					if ((fc = (float)(keyTimes[validFirst] - time)) <= 2147483648.0f)
					{
						return global::IKVM.Runtime.ByteCodeHelper.f2i(fc);
					}
					return int.MaxValue;
				}
				if (time >= keyTimes[validLast])
				{
					float[] last = keyframes[validLast];
					global::System.Array.Copy(last, 0, value, 0, last.Length);
					return int.MaxValue;
				}
			}
			// Walks forward from validFirst to the last key whose time is not after time. Stopping
			// at validLast keeps the search from cycling back to validFirst.
			int i = validFirst;
			int j;
			while (true)
			{
				j = i;
				if (i == validLast || !(keyTimes[NextIndex(j)] <= time))
				{
					break;
				}
				i = NextIndex(j);
			}
			// Within 1e-05 of a key, or for STEP, the key is copied exactly. STEP returns the time
			// left in its segment: with keys at 20 and 50 and time 30, that is 30 - 10 = 20.
			if ((float)(time - keyTimes[j]) < 1E-05f || interpolation == STEP)
			{
				global::System.Array.Copy(keyframes[j], 0, value, 0, componentCount);
				if (interpolation != STEP)
				{
					return 1;
				}
				return global::IKVM.Runtime.ByteCodeHelper.f2i((float)(SegmentDuration(j) - (float)(time - keyTimes[j])));
			}
			// Fraction of the way through the segment: with keys at 20 and 50 and time 30, this is
			// 10 / 30, about 0.33.
			fc = (float)((float)(time - keyTimes[j]) / SegmentDuration(j));
			int next = NextIndex(j);
			switch (interpolation)
			{
				case LINEAR:
				{
					InterpolateLinear(value, fc, j, next);
					break;
				}

				case SLERP:
				{
					InterpolateSlerp(value, fc, j, next);
					break;
				}

				case SPLINE:
				{
					InterpolateSpline(value, fc, j, next);
					break;
				}

				case SQUAD:
				{
					InterpolateSquad(value, fc, j, next);
					break;
				}

				default:
				{
					string msg = "Invalid type for interpolation!";
					throw new java.lang.Error(msg);
				}
			}
			return 1;
		}

		private static bool IsValidInterpolation(int type)
		{
			if (type >= LINEAR && type <= STEP)
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Validate()
		{
			if (duration <= 0)
			{
				throw new java.lang.IllegalStateException();
			}
			// Each key in the range must not be earlier than the one before it and must not be
			// after duration. The wrap step from validLast back to validFirst is not compared.
			int i = validFirst;
			while (true)
			{
				int j = i;
				if (i == validLast)
				{
					break;
				}
				// Same stepping as NextIndex inside the range, wrapping at the array end.
				int k = j < keyTimes.Length - 1 ? j + 1 : 0;
				if (keyTimes[k] < keyTimes[j] || keyTimes[k] > duration)
				{
					throw new java.lang.IllegalStateException();
				}
				i = k;
			}
			// valid is set before UpdateTangents because that method throws while the sequence is
			// not valid.
			valid = true;
			UpdateTangents();
		}

		/// <summary>
		/// Successor within the active range: validLast wraps to validFirst, and the array end
		/// wraps to 0.
		/// </summary>
		private int NextIndex(int i)
		{
			if (i == validLast)
			{
				return validFirst;
			}
			else
			{
				if (i == keyTimes.Length - 1)
				{
					return 0;
				}
				else
				{
					return i + 1;
				}
			}
		}

		private void InterpolateLinear(float[] value, float s, int from, int to)
		{
			float[] barr = keyframes[from];
			float[] carr = keyframes[to];
			// Runs over every entry of value, so value must not be longer than the component
			// count.
			for (int i = 0; i < value.Length; i++)
			{
				value[i] = (float)(barr[i] + (float)(s * (float)(carr[i] - barr[i])));
			}
		}

		/// <summary>
		/// Cubic Hermite curve from p0 to p1 with tangents t0 and t1. At s = 0.5 the four weights
		/// are 0.5, 0.5, 0.125 and -0.125.
		/// </summary>
		private static float Hermite(float s, float p0, float p1, float t0, float t1)
		{
			float s2 = (float)(s * s);
			float s3 = (float)(s2 * s);
			return (float)((float)((float)((float)((float)((float)((float)(2.0f * s3) - (float)(3.0f * s2)) + 1.0f) * p0) + (float)((float)((float)(-2.0f * s3) + (float)(3.0f * s2)) * p1)) + (float)((float)((float)(s3 - (float)(2.0f * s2)) + s) * t0)) + (float)((float)(s3 - s2) * t1));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float IncomingFactor(int i)
		{
			// In CONSTANT mode both range ends get a zero factor, so their tangents are flat.
			if (repeatMode == CONSTANT)
			{
				if (i == validFirst || i == validLast)
				{
					return 0f;
				}
			}
			int j = PreviousIndex(i);
			// Scales by the previous segment's share: previous 10 and current 30 give 2 * 10 / 40
			// = 0.5.
			return (float)((float)(2.0f * SegmentDuration(j)) / (SegmentDuration(i) + SegmentDuration(j)));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InterpolateSpline(float[] value, float s, int from, int to)
		{
			float[] barr = keyframes[from];
			float[] carr = keyframes[to];
			for (int i = 0; i < value.Length; i++)
			{
				float fc = tangentsOut[from][i];
				float fd = tangentsIn[to][i];
				value[i] = Hermite(s, barr[i], carr[i], fc, fd);
			}
		}

		/// <summary>
		/// Inverse of NextIndex: validFirst steps back to validLast, and index 0 steps back to the
		/// array end.
		/// </summary>
		private int PreviousIndex(int i)
		{
			if (i == validFirst)
			{
				return validLast;
			}
			else
			{
				if (i == 0)
				{
					return keyTimes.Length - 1;
				}
				else
				{
					return i - 1;
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private float OutgoingFactor(int i)
		{
			if (repeatMode == CONSTANT)
			{
				if (i == validFirst || i == validLast)
				{
					return 0f;
				}
			}
			int j = PreviousIndex(i);
			// With previous 10 and current 30 this gives 2 * 30 / 40 = 1.5, the counterpart of
			// IncomingFactor's 0.5.
			return (float)((float)(2.0f * SegmentDuration(i)) / (SegmentDuration(j) + SegmentDuration(i)));
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeSplineTangents()
		{
			int i = validFirst;
			int k;
			// Visits each key of the range once and stops when NextIndex returns to validFirst. A
			// one-key range uses that key as its own neighbours.
			do
			{
				float[] barr = keyframes[PreviousIndex(i)];
				float[] carr = keyframes[NextIndex(i)];
				float fin = IncomingFactor(i);
				float fout = OutgoingFactor(i);
				for (int j = 0; j < componentCount; j++)
				{
					// Halved difference of the two neighbours, scaled separately for each side.
					// Example: neighbours 0 and 10 give 5, which becomes 2.5 incoming and 7.5
					// outgoing with the factors 0.5 and 1.5.
					tangentsIn[i][j] = (float)((float)(0.5f * (float)(carr[j] - barr[j])) * fin);
					tangentsOut[i][j] = (float)((float)(0.5f * (float)(carr[j] - barr[j])) * fout);
				}
				k = NextIndex(i);
				i = k;
			}
			while (k != validFirst);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private int SegmentDuration(int i)
		{
			if (i == validLast)
			{
				// The wrap segment runs from the last key to the end of duration and on to the
				// first key: duration 100, first 20 and last 80 give 40.
				return duration - keyTimes[validLast] + keyTimes[validFirst];
			}
			else
			{
				return keyTimes[NextIndex(i)] - keyTimes[i];
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InterpolateSlerp(float[] value, float s, int from, int to)
		{
			if (value.Length != 4)
			{
				string msg = "Invalid keyframe type";
				throw new java.lang.Error(msg);
			}
			emulator.graphics3D.Quaternion q = new emulator.graphics3D.Quaternion(keyframes[from]);
			emulator.graphics3D.Quaternion q2 = new emulator.graphics3D.Quaternion(keyframes[to]);
			emulator.graphics3D.Quaternion q3 = new emulator.graphics3D.Quaternion();
			q3.a(s, q, q2);
			value[0] = q3.dvy;
			value[1] = q3.dvz;
			value[2] = q3.dwa;
			value[3] = q3.dwb;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void ComputeSquadControls()
		{
			emulator.graphics3D.Quaternion q = new emulator.graphics3D.Quaternion();
			emulator.graphics3D.Quaternion q2 = new emulator.graphics3D.Quaternion();
			emulator.graphics3D.Quaternion q3 = new emulator.graphics3D.Quaternion();
			emulator.graphics3D.Quaternion q4 = new emulator.graphics3D.Quaternion();
			emulator.graphics3D.Quaternion q5 = new emulator.graphics3D.Quaternion();
			emulator.graphics3D.Quaternion q6 = new emulator.graphics3D.Quaternion();
			emulator.graphics3D.Quaternion q7 = new emulator.graphics3D.Quaternion();
			int i = validFirst;
			int j;
			// Loads the previous, current, next and after-next keyframes into scratch quaternions
			// and works from them and the two factors. The results go into squadA[i] and
			// squadB[i], and the scratch objects are reused across keys.
			do
			{
				q3.a(keyframes[PreviousIndex(i)]);
				q.a(keyframes[i]);
				q2.a(keyframes[NextIndex(i)]);
				q4.a(keyframes[NextIndex(NextIndex(i))]);
				q7.a(q, q2);
				q6.a(q3, q);
				q7.c(q6);
				q7.a(0.5f);
				q5.a(q7);
				q5.a(OutgoingFactor(i));
				q6.a(q, q2);
				q5.d(q6);
				q5.a(0.5f);
				q6.e(q5);
				squadA[i].a(q);
				squadA[i].b(q6);
				q5.a(q7);
				q5.a(IncomingFactor(i));
				q6.a(q3, q);
				q6.d(q5);
				q6.a(0.5f);
				q6.e(q6);
				squadB[i].a(q);
				squadB[i].b(q6);
				j = NextIndex(i);
				i = j;
			}
			while (j != validFirst);
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void UpdateTangents()
		{
			if (!valid)
			{
				throw new java.lang.Error();
			}
			// Only SPLINE and SQUAD keep precomputed per-key data; the other types need nothing
			// here.
			if (interpolation == SPLINE)
			{
				ComputeSplineTangents();
			}
			else
			{
				if (interpolation == SQUAD)
				{
					ComputeSquadControls();
				}
			}
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void InterpolateSquad(float[] value, float s, int from, int to)
		{
			if (value.Length != 4)
			{
				string msg = "Invalid keyframe type";
				throw new java.lang.Error(msg);
			}
			emulator.graphics3D.Quaternion q = new emulator.graphics3D.Quaternion(keyframes[from]);
			emulator.graphics3D.Quaternion q2 = new emulator.graphics3D.Quaternion(keyframes[to]);
			emulator.graphics3D.Quaternion q3 = new emulator.graphics3D.Quaternion();
			// Uses the start key's squadA control and the end key's squadB control, both
			// precomputed by ComputeSquadControls.
			q3.a(s, q, squadA[from], squadB[to], q2);
			value[0] = q3.dvy;
			value[1] = q3.dvz;
			value[2] = q3.dwa;
			value[3] = q3.dwb;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected internal override Object3D duplicateObject()
		{
			KeyframeSequence @object;
			(@object = (KeyframeSequence)base.duplicateObject()).keyTimes = (int[])keyTimes.Clone();
			@object.keyframes = new float[keyframeCount][];
			if (interpolation == SQUAD)
			{
				@object.squadA = new emulator.graphics3D.Quaternion[squadA.Length];
				@object.squadB = new emulator.graphics3D.Quaternion[squadB.Length];
				for (int i = 0; i < squadA.Length; i++)
				{
					@object.squadA[i] = new emulator.graphics3D.Quaternion(squadA[i]);
					@object.squadB[i] = new emulator.graphics3D.Quaternion(squadB[i]);
				}
				for (int i = 0; i < keyframeCount; i++)
				{
					@object.keyframes[i] = (float[])keyframes[i].Clone();
				}
			}
			else
			{
				if (interpolation == SPLINE)
				{
					@object.tangentsIn = new float[keyframeCount][];
					@object.tangentsOut = new float[keyframeCount][];
					for (int i = 0; i < keyframeCount; i++)
					{
						@object.tangentsIn[i] = (float[])tangentsIn[i].Clone();
						@object.tangentsOut[i] = (float[])tangentsOut[i].Clone();
						@object.keyframes[i] = (float[])keyframes[i].Clone();
					}
				}
				else
				{
					for (int i = 0; i < keyframeCount; i++)
					{
						@object.keyframes[i] = (float[])keyframes[i].Clone();
					}
				}
			}
			return @object;
		}

		public virtual int getKeyframeCount()
		{
			return keyframeCount;
		}

		public virtual int getInterpolationType()
		{
			return interpolation;
		}

		[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public virtual int getKeyframe(int index, float[] value)
		{
			if (index < 0 || index >= keyframeCount)
			{
				throw new java.lang.IndexOutOfBoundsException();
			}
			// value may be null to fetch only the key time.
			if (value != null && value.Length < componentCount)
			{
				throw new java.lang.IllegalArgumentException();
			}
			if (value != null)
			{
				global::System.Array.Copy(keyframes[index], 0, value, 0, componentCount);
			}
			return keyTimes[index];
		}

		public virtual int getValidRangeFirst()
		{
			return validFirst;
		}

		public virtual int getValidRangeLast()
		{
			return validLast;
		}

		public virtual int getDuration()
		{
			return duration;
		}

		public virtual int getRepeatMode()
		{
			return repeatMode;
		}
	}
}
