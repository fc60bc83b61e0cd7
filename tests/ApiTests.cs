/*
 * Exercises the emulator's M3G, micro3d, EGL and Sprint media classes by calling them directly,
 * plus the M3G View tool window driven through its SWT menus and dialogs. The keyframe tests build
 * sequences with Ramp and read them back through Sample. The view test opens the window from the
 * Tool menu and answers the field-of-view dialog through FieldOfView, which posts the menu click
 * and then finds the dialog. The Collection attribute puts the class in the "Emulator" collection,
 * so xUnit does not run it in parallel with other classes of that collection, and tests that need
 * the running emulator call Start first.
 */
using System.Collections.Generic;
using System.Linq;
using emulator.graphics3D.egl;
using emulator.graphics3D.micro3d;
using javax.microedition.m3g;
using org.eclipse.swt.widgets;
using Xunit;
using static Tests.TestEmulator;
using LcduiImage = javax.microedition.lcdui.Image;

namespace Tests
{
	// The API classes a MIDlet calls (M3G, micro3d, EGL, Sprint) and the emulator's M3G view.
	[Collection("Emulator")]
	public class ApiTests
	{
		/// <summary>
		/// Allocates one float per component and lets getSampleFrame fill it; the int that
		/// getSampleFrame returns is dropped, so a check on it must call getSampleFrame itself.
		/// </summary>
		private static float[] Sample(KeyframeSequence seq, int time)
		{
			float[] value = new float[seq.getComponentCount()];
			seq.getSampleFrame(time, value);
			return value;
		}

		/// <summary>
		/// Two one-component keys, 0 at time 20 and 10 at time 100, over a duration of 200. Linear
		/// sampling at 60 is (60-20)/(100-20) = 0.5 of the way, giving 5.
		/// </summary>
		private static KeyframeSequence Ramp(int interpolation, int repeat)
		{
			KeyframeSequence seq = new KeyframeSequence(2, 1, interpolation);
			seq.setKeyframe(0, 20, new float[] { 0f });
			seq.setKeyframe(1, 100, new float[] { 10f });
			seq.setDuration(200);
			seq.setRepeatMode(repeat);
			return seq;
		}

		[Fact]
		public void KeyframeSequenceInterpolatesByItsModeAndRepeat()
		{
			KeyframeSequence linear = Ramp(KeyframeSequence.LINEAR, KeyframeSequence.CONSTANT);
			Assert.Equal(5f, Sample(linear, 60)[0]);
			Assert.Equal(0f, Sample(linear, 0)[0]); // before the first key: the first value
			Assert.Equal(10f, Sample(linear, 150)[0]); // after the last: the last value
			KeyframeSequence step = Ramp(KeyframeSequence.STEP, KeyframeSequence.CONSTANT);
			float[] value = new float[1];
			// Time 60 is 40 before the key at 100, and that 40 is the returned interval over which
			// the value stays 0.
			Assert.Equal(40, step.getSampleFrame(60, value)); // holds the key until the next one
			Assert.Equal(0f, value[0]);
			// looping: from the last key back to the first over the rest of the duration
			KeyframeSequence loop = Ramp(KeyframeSequence.LINEAR, KeyframeSequence.LOOP);
			// The key at 100 runs back to the first key's next turn at 20+200 = 220, so 160 is
			// half-way from 10 to 0 and gives 5; 260 wraps to 60 and also gives 5.
			Assert.Equal(5f, Sample(loop, 160)[0]);
			Assert.Equal(5f, Sample(loop, 260)[0]);
			// a 90 degree turn about z, half-way: 45 degrees
			KeyframeSequence slerp = new KeyframeSequence(2, 4, KeyframeSequence.SLERP);
			slerp.setKeyframe(0, 0, new float[] { 0f, 0f, 0f, 1f });
			slerp.setKeyframe(1, 100, new float[] { 0f, 0f, (float)System.Math.Sqrt(0.5), (float)System.Math.Sqrt(0.5) });
			slerp.setDuration(100);
			float[] q = Sample(slerp, 50);
			// A quaternion holds the sine and cosine of half the angle, so 45 degrees puts
			// sin(π/8) in z and cos(π/8) in w; four decimal places allow for float rounding.
			Assert.Equal(System.Math.Sin(System.Math.PI / 8), q[2], 4);
			Assert.Equal(System.Math.Cos(System.Math.PI / 8), q[3], 4);
		}

		[Fact]
		public void KeyframeSequenceRejectsWhatTheSpecificationRejects()
		{
			Assert.Throws<java.lang.IllegalArgumentException>(() => new KeyframeSequence(2, 1, 12345));
			KeyframeSequence seq = new KeyframeSequence(2, 1, KeyframeSequence.LINEAR);
			// Indexes run from 0 to the key count minus one, so 2 is out of range for two keys.
			Assert.Throws<java.lang.IndexOutOfBoundsException>(() => seq.setKeyframe(2, 0, new float[] { 0f }));
			// Keys given in falling time order are accepted when set; only sampling refuses them,
			// and only once a duration is set.
			seq.setKeyframe(0, 50, new float[] { 0f });
			seq.setKeyframe(1, 10, new float[] { 1f });
			Assert.Throws<java.lang.IllegalStateException>(() => Sample(seq, 0)); // no duration yet
			seq.setDuration(100);
			Assert.Throws<java.lang.IllegalStateException>(() => Sample(seq, 0)); // keys out of order
		}

		[Fact]
		public void Image2DKeepsItsPixels()
		{
			byte[] pixels = { 1, 2, 3, 4, 5, 6 };
			Image2D rgb = new Image2D(Image2D.RGB, 2, 1, pixels);
			// The pixels stay as they were after the caller's array is changed, so the image keeps
			// its own copy.
			pixels[0] = 99;
			Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6 }, rgb.getImageData());
			Assert.False(rgb.isMutable());
			// An image built from pixel data is not mutable, so set is refused.
			Assert.Throws<java.lang.IllegalArgumentException>(() => rgb.set(0, 0, 1, 1, new byte[3]));
			Assert.Throws<java.lang.IllegalArgumentException>(() => new Image2D(Image2D.RGB, 2, 2, pixels)); // too few bytes
			Image2D alpha = new Image2D(Image2D.ALPHA, 2, 2);
			alpha.set(1, 1, 1, 1, new byte[] { 7 });
			// An image made without data is mutable; the first three alpha bytes keep 255 and only
			// (1,1), the last of four, takes the 7.
			Assert.Equal(new byte[] { 255, 255, 255, 7 }, alpha.getImageData());
			// from a MIDP image: its colours
			Start();
			LcduiImage image = LcduiImage.createImage(2, 1);
			var g = image.getGraphics();
			g.setColor(0xFF8000);
			g.fillRect(0, 0, 2, 1);
			// 0xFF8000 splits into R 255, G 128 and B 0, once for each pixel of the 2x1 image.
			Assert.Equal(new byte[] { 255, 128, 0, 255, 128, 0 }, new Image2D(Image2D.RGB, image).getImageData());
		}

		[Fact]
		public void M3GViewListsTheObjectsAndKeepsThePerspectiveFieldOfViewUnder180()
		{
			Start();
			// Made before the view opens so the tree lists it; GC.KeepAlive at the end keeps it
			// reachable until then.
			Image2D image = new Image2D(Image2D.RGB, 1, 1);
			Menu("Tool", "M3G View");
			Shell view = Windows.WaitFor("M3G View");
			Assert.Contains("Image2D", On(() => Windows.Find<Tree>(view, t => true).getItems().Select(i => i.getText()).ToArray()));
			// Each call returns the value the dialog showed before typing: 200 is refused in
			// perspective, so 45 stays; 90 is taken; under Parallel 200 is kept.
			string fov = FieldOfView(view, "200");
			Assert.Equal("45.0", fov);
			Assert.Equal("45.0", FieldOfView(view, "90"));
			Assert.Equal("90.0", FieldOfView(view, null));
			On(() => Windows.MenuItems(view, "Camera").Single(i => i.Text == "Parallel").PerformClick());
			FieldOfView(view, "200");
			Assert.Equal("200.0", FieldOfView(view, null));
			On(() => view.close());
			System.GC.KeepAlive(image);
		}

		// Camera > Field of View...: the value the dialog shows, then types the new one and OK (or Cancel when null);
		// returns once the menu item's handler has applied it.
		private static string FieldOfView(Shell view, string value)
		{
			bool done = false;
			// Posted rather than run with On, so this thread is free to find and answer the dialog
			// while the click's handler is still running; done marks the handler's return.
			Post(() =>
			{
				Windows.MenuItems(view, "Camera").Single(i => i.Text == "Field of View...").PerformClick();
				done = true;
			});
			Shell dialog = Windows.WaitFor("Field of View");
			string shown = On(() =>
			{
				Text text = Windows.Find<Text>(dialog, t => true);
				string old = text.getText();
				if (value != null)
				{
					text.setText(value);
				}
				Windows.Click(Windows.Find<Button>(dialog, b => Windows.Text(b) == (value != null ? "OK" : "Cancel")));
				return old;
			});
			Until(() => done);
			return shown;
		}

		[Fact]
		public void Micro3DBindsOneTargetAtATime()
		{
			Start();
			var g = LcduiImage.createImage(4, 4).getGraphics();
			// A null target throws, a second Bind while bound throws, and Release of a Graphics
			// other than the bound one throws; after a matching Release, Bind works again.
			Graphics3DBinder binder = new Graphics3DBinder();
			Assert.Throws<java.lang.NullPointerException>(() => binder.Bind(null));
			binder.Bind(g);
			Assert.Throws<java.lang.IllegalStateException>(() => binder.Bind(g));
			binder.Flush();
			Assert.Throws<java.lang.IllegalArgumentException>(() => binder.Release(LcduiImage.createImage(4, 4).getGraphics()));
			binder.Release(g);
			binder.Bind(g);
			Assert.True(binder.IsBound());
		}

		/// <summary>
		/// Empty subclass that gives a non-null display, so only the argument under test is null.
		/// </summary>
		private sealed class Display : javax.microedition.khronos.egl.EGLDisplay
		{
		}

		[Fact]
		public void EglRejectsANullDisplayOrSurface()
		{
			Egl11Implementation egl = new Egl11Implementation();
			Assert.Equal("display == null", Assert.Throws<java.lang.IllegalArgumentException>(() => egl.eglSwapInterval(null, 1)).getMessage());
			Assert.Equal("surface == null (perhaps you meant EGL.EGL_NO_SURFACE)", Assert.Throws<java.lang.IllegalArgumentException>(() => egl.eglBindTexImage(new Display(), null, 0)).getMessage());
			Assert.True(egl.eglSurfaceAttrib(new Display(), new i(), 0, 0));
			Assert.Same(EglContextImpl.GetContext(1), EglContextImpl.GetContext(1));
		}

		/// <summary>
		/// Each call appends to state, so the test can check which of start and close ran and how
		/// often.
		/// </summary>
		private sealed class Clip : java.lang.Object, javax.microedition.media.Player
		{
			public javax.microedition.media.PlayerListener listener;
			public string state = "";

			public void addPlayerListener(javax.microedition.media.PlayerListener l)
			{
				listener = l;
			}

			public void start()
			{
				state += "started ";
			}

			public void close()
			{
				state += "closed ";
			}
		}

		private sealed class SprintListener : java.lang.Object, com.sprintpcs.media.PlayerListener
		{
			/// <summary>
			/// Each event is recorded as its code and data joined by a space.
			/// </summary>
			public readonly List<string> events = new List<string>();

			public void playerUpdate(int @event, object eventData)
			{
				events.Add(@event + " " + eventData);
			}
		}

		[Fact]
		public void SprintPlayerReportsTheClipAndResumesTheBackgroundClipAtItsEnd()
		{
			Clip clip = new Clip(), background = new Clip();
			SprintListener listener = new SprintListener();
			var adapter = new com.sprintpcs.media.PlayerListenerAdapter(listener);
			com.sprintpcs.media.PlayerListenerAdapter.RegisterWith(adapter, clip);
			// Static fields of Player are set directly; dqy is cleared at the end, since static
			// state outlives the test.
			com.sprintpcs.media.Player.dqx = clip;
			com.sprintpcs.media.Player.dqy = background;
			com.sprintpcs.media.Player.drd = "theme";
			com.sprintpcs.media.Player.a("beep");
			com.sprintpcs.media.Player.a(1);
			adapter.playerUpdate(clip, "started", 0L);
			adapter.playerUpdate(clip, "endOfMedia", null);
			// The start and end of the clip reach the listener as 3 and then 1, both with the
			// clip's name.
			Assert.Equal(new[] { "3 beep", "1 beep" }, listener.events);
			Assert.Equal("closed ", clip.state);
			Assert.Equal("started ", background.state);
			Assert.Equal(4, com.sprintpcs.media.Player.isc());
			Assert.Equal("theme", com.sprintpcs.media.Player.a());
			com.sprintpcs.media.Player.dqy = null;
			com.sprintpcs.media.Player.a(0);
			com.sprintpcs.media.Player.a((object)null);
		}
	}
}
