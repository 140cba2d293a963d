using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using BinarySpaces.SimNCApiBasics;
using BinarySpaces.SimNCApiGfx;
using BinarySpaces.SimNCMachineApi;
using gdml.Gfx;
using Xunit;

namespace gdml.Tests
{
	/// <summary>
	/// The 3-D view control in a 400x300 form over a render tree of stand-in nodes: a linear
	/// X axis with limits 0..5 carrying the box (0,0,0)..(10,10,10).
	/// </summary>
	[Collection("WinForms")]
	public class ViewControlTests : IDisposable
	{
		/// <summary>Presses keys and the mouse as the control's window does.</summary>
		class Panel : GdmlPanel
		{
			public void Key(Keys keys) => OnPreviewKeyDown(new PreviewKeyDownEventArgs(keys));

			/// <summary>Puts the cursor on the point, then sends down, move or up.</summary>
			public void Mouse(MouseButtons button, PointF pt, int step)
			{
				Cursor.Position = PointToScreen(Point.Round(pt));
				var e = new MouseEventArgs(button, 1, (int)pt.X, (int)pt.Y, 0);
				if (step < 0) OnMouseDown(e); else if (step == 0) OnMouseMove(e); else OnMouseUp(e);
			}
		}

		readonly Form form = new Form { StartPosition = FormStartPosition.Manual, Location = Point.Empty, ClientSize = new Size(400, 300) };
		readonly Panel panel = new Panel { Dock = DockStyle.Fill };
		readonly MachineNodeLinearAxis axis = new MachineNodeLinearAxis(new SVector3(1, 0, 0), 0, 5);
		readonly MachineNodeShapeBase shape = new MachineNodeShapeBase(new SPoint3(0, 0, 0), new SPoint3(10, 10, 10));
		readonly SPoint3 center = new SPoint3(5, 5, 5);

		public ViewControlTests()
		{
			var root = new MachineNodeParentBase();
			root.Add(axis);
			axis.Add(shape);
			form.Controls.Add(panel);
			form.Show();
			Application.DoEvents();
			panel.RenderTree = new RenderTree(root);
		}

		public void Dispose() => form.Dispose();

		PointF Pixel(SPoint3 p)
		{
			SPoint2 pt = panel.Convert3Dto2D(p, out double depth);
			return new PointF((float)pt.X, (float)pt.Y);
		}

		static double Angle(SVector3 a, SVector3 b) => Math.Acos(Math.Min(1, a * b / Math.Sqrt(a.NormQ * b.NormQ))) * 180 / Math.PI;

		[Fact]
		public void HFitsTheCameraToTheTreesBox()
		{
			panel.Key(Keys.Control | Keys.Right);
			panel.Key(Keys.Up);
			panel.Key(Keys.PageDown);
			Assert.NotEqual(new PointF(200, 150), Pixel(center));

			panel.Key(Keys.H);
			Assert.Equal(200, Pixel(center).X, 3);
			Assert.Equal(150, Pixel(center).Y, 3);
			// Three half diagonals away (the stand-in camera's fit), along the view line.
			Assert.Equal(3 * Math.Sqrt(300) / 2, SPoint3.Distance(center, panel.Camera.Position), 6);

			// Shift+H looks along -Z again; Control+H keeps the camera where it is.
			panel.Key(Keys.Shift | Keys.H);
			panel.Camera.GetLookAt(out SVector3 dir, out SVector3 up, out double dist);
			Assert.Equal(SVector3.Z_AXIS_NEG, dir);
			panel.Key(Keys.Down);
			SPoint3 pos = panel.Camera.Position;
			panel.Key(Keys.Control | Keys.H);
			Assert.Equal(pos, panel.Camera.Position);

			// A flat box is widened by 5 on each side of its flat extent, so the camera stands as
			// far from a 10x10x0 box as from the 10x10x10 one.
			var root = new MachineNodeParentBase();
			root.Add(new MachineNodeShapeBase(new SPoint3(0, 0, 5), new SPoint3(10, 10, 5)));
			panel.RenderTree = new RenderTree(root);
			panel.Key(Keys.H);
			Assert.Equal(3 * Math.Sqrt(300) / 2, SPoint3.Distance(center, panel.Camera.Position), 6);

			// A tree without a root node is taken, with an empty box.
			panel.RenderTree = new RenderTree(null);
			Assert.True(panel.BoundingBox.IsEmpty);
		}

		[Fact]
		public void ArrowKeysTurnTheCameraAboutItsRotationCentre()
		{
			Camera cam = panel.Camera;
			cam.GetRotationCenter(out SPoint3 rc);
			Assert.Equal(center, rc);
			var before = new SVector3(rc, cam.Position);

			panel.Key(Keys.Left);
			var after = new SVector3(rc, cam.Position);
			Assert.Equal(5, Angle(before, after), 6);
			Assert.Equal(Math.Sqrt(before.NormQ), Math.Sqrt(after.NormQ), 6);

			// Shift turns by 30 degrees; Right turns back.
			panel.Key(Keys.Shift | Keys.Right);
			Assert.Equal(30, Angle(after, new SVector3(rc, cam.Position)), 6);
			panel.Key(Keys.Shift | Keys.Left);
			panel.Key(Keys.Right);
			Assert.Equal(0, Angle(before, new SVector3(rc, cam.Position)), 3);

			// Control shifts camera and centre together instead of turning.
			panel.Key(Keys.Control | Keys.Left);
			cam.GetRotationCenter(out SPoint3 moved);
			Assert.NotEqual(rc, moved);
			Assert.Equal(0, Angle(before, new SVector3(moved, cam.Position)), 3);
		}

		[Fact]
		public void PickSingleAnswersTheShapeUnderAPoint()
		{
			PointF front = Pixel(new SPoint3(5, 5, 10));
			using (PickResult hit = panel.PickSingle((int)Math.Round(front.X), (int)Math.Round(front.Y), getFaceMesh: true))
			{
				Assert.Same(shape, hit.MachineNode);
				Assert.Equal(10, hit.Position.Z, 6);
				Assert.NotNull(hit.FaceMesh);
			}
			Assert.Null(panel.PickSingle(2, 2));
			Assert.Null(panel.PickSingle((int)front.X, (int)front.Y, hiddenShapes: new List<MachineNodeShapeBase> { shape }));

			// All hits, front and back face, nearest first.
			PickResultCollection all = panel.PickMultiple((int)front.X, (int)front.Y, false);
			Assert.Equal(2, all.Count);
			Assert.Equal(0, all[1].Position.Z, 6);
		}

		[Fact]
		public void TheNavigationSchemaTurnsALeftDragOnTheShapeIntoAnAxisMove()
		{
			var moves = new List<double>();
			// The handler applies the value, as the program showing the control does.
			panel.AxisMoved += (s, e) => { Assert.Same(axis, e.Axis); moves.Add(e.NewValue); axis.AxisValue = e.NewValue; };
			PointF press = Pixel(new SPoint3(5, 5, 10));
			SPoint3 pos = panel.Camera.Position;

			// By default a left drag rotates the view.
			panel.Mouse(MouseButtons.Left, press, -1);
			panel.Mouse(MouseButtons.Left, new PointF(press.X + 10, press.Y), 0);
			panel.Mouse(MouseButtons.Left, new PointF(press.X + 10, press.Y), 1);
			Assert.NotEqual(pos, panel.Camera.Position);
			Assert.Empty(moves);

			// The schema replaces the whole map; an entry that does not parse is skipped.
			var doc = new XmlDocument();
			doc.LoadXml("<Schema><NavigationMap NavigationAction='MoveOneAxis' keys='LButton'/><NavigationMap NavigationAction='Fly' keys='RButton'/></Schema>");
			panel.SetNavigationSchema(doc.DocumentElement);
			panel.Key(Keys.H);
			pos = panel.Camera.Position;

			// The drag plane holds the axis; the axis moves by the cursor's travel along X from the
			// press at X 5, held inside 0..5.
			press = Pixel(new SPoint3(5, 5, 0));
			panel.Mouse(MouseButtons.Left, press, -1);
			foreach (double x in new[] { 6.0, 8.0, 20.0, -10.0 })
				panel.Mouse(MouseButtons.Left, Pixel(new SPoint3(x, 5, 0)), 0);
			panel.Mouse(MouseButtons.Left, press, 1);
			Assert.Equal(4, moves.Count);
			Assert.InRange(moves[0], 0.9, 1.1);
			Assert.InRange(moves[1], 2.9, 3.1);
			Assert.Equal(new[] { 5.0, 0.0 }, moves.GetRange(2, 2));
			Assert.Equal(pos, panel.Camera.Position);

			// Off the shape nothing is picked, so nothing moves; a right drag no longer zooms.
			panel.Mouse(MouseButtons.Left, new PointF(2, 2), -1);
			panel.Mouse(MouseButtons.Left, new PointF(12, 2), 0);
			panel.Mouse(MouseButtons.Left, new PointF(12, 2), 1);
			panel.Camera.GetViewHeight(out double height);
			panel.Mouse(MouseButtons.Right, press, -1);
			panel.Mouse(MouseButtons.Right, new PointF(press.X, press.Y + 20), 0);
			panel.Mouse(MouseButtons.Right, press, 1);
			panel.Camera.GetViewHeight(out double height2);
			Assert.Equal(height, height2);
			Assert.Equal(4, moves.Count);
		}
	}
}
