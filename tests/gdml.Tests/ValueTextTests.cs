/*
 * Tests of the ToXml and FromXml extensions that turn values into XML attribute text and back.
 * They cover numbers, dates, flag enums, colours, vectors, arrays and collections under a culture
 * with a comma decimal separator. Further facts check that an attribute's default is parsed from
 * its text and that an unsupported type is refused.
 */
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Threading;
using BinarySpaces.SimNCApiBasics;
using gdml.Attributes;
using gdml.Nodes;
using gdml.Nodes.V01_00;
using Xunit;

namespace gdml.Tests
{
	/// <summary>
	/// Values written as XML text and read back.
	/// </summary>
	public class ValueTextTests
	{
		[Fact]
		public void ValuesRoundTripWithTheInvariantCultureAndTheFieldFormat()
		{
			var saved = Thread.CurrentThread.CurrentCulture;
			// de-DE writes 1.5 as "1,5", so the dots expected below show that the text is
			// culture-invariant.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal("1.5", 1.5.ToXml("##0.0"));
				// The format "##0.0" keeps one decimal, so 2.0 is written "2.0" and not "2".
				Assert.Equal("2.0", 2.0.ToXml("##0.0"));
				Assert.Equal(1.5, "1.5".FromXml(typeof(double)));
				Assert.Equal(42u, "42".FromXml(typeof(uint)));
				var date = new DateTime(2026, 12, 13, 10, 20, 30);
				Assert.Equal(date, date.ToXml().FromXml(typeof(DateTime)));

				var flags = TechnologyType.MILLING | TechnologyType.CENTERMILLING;
				Assert.Equal(flags, flags.ToXml().FromXml(typeof(TechnologyType)));

				Assert.Equal("10 20 30", Color.FromArgb(10, 20, 30).ToXml());
				// Colour text is read with commas, a semicolon or spaces between its three parts.
				// Comparing ToArgb leaves the Color's name out of the check.
				Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), ((Color)"10,20;30".FromXml(typeof(Color))).ToArgb());

				Assert.Equal(new SVector3(1.5, 0, -2), "1.5 0 -2".FromXml(typeof(SVector3)));
				Assert.Equal(new[] { 1.5, -2.0 }, new[] { 1.5, -2.0 }.ToXml().FromXml(typeof(double[])));
				var numbers = new ObservableCollection<int> { 1, 2 };
				Assert.Equal("1 2", numbers.ToXml());
				Assert.Equal(numbers, numbers.ToXml().FromXml(typeof(ObservableCollection<int>)));
				// Empty text gives null for a nullable type.
				Assert.Null("".FromXml(typeof(double?)));
			}
			finally
			{
				// Restoring the culture keeps de-DE from reaching later tests on this thread.
				Thread.CurrentThread.CurrentCulture = saved;
			}
		}

		[Fact]
		public void AnSVector3AttributeDefaultIsReadFromItsText()
		{
			// The private field's attribute default equals SVector3.ZERO, so its text default was
			// parsed into a vector.
			var field = typeof(Rotation).GetField("rotCenter", BindingFlags.Instance | BindingFlags.NonPublic);
			var attribute = (GDMLAttributeAttribute)field.GetCustomAttributes(typeof(GDMLAttributeAttribute), false)[0];
			Assert.Equal(SVector3.ZERO, attribute.DefaultValue);
		}

		[Fact]
		public void UnknownTypesAreRefused()
		{
			// Version has no text conversion, so FromXml throws FormatException.
			Assert.Throws<FormatException>(() => "x".FromXml(typeof(Version)));
		}
	}
}
