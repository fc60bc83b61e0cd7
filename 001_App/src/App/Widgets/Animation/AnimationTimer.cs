/*
 * Abstract timer with Start and Tick hooks for subclasses; Stop only sets Stopped, and Paused
 * starts false.
 */
using System;
using System.Runtime.CompilerServices;

namespace App.Widgets.Animation
{
	public abstract class AnimationTimer : java.lang.Object
	{
		public abstract void Start();

		public abstract void Tick(long l);

		public virtual void Stop()
		{
			this.Stopped = true;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public AnimationTimer()
		{
			this.Paused = false;
		}

		public bool Stopped = false;

		public bool Paused = false;
	}
}
