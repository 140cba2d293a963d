/*
 * Drop-down editors for enum properties, built on ObjectSelectorEditor. FillTreeWithData adds one
 * node per member, labelled by the enum's declared TypeConverter, and tags each node with the
 * member's bits. For flags enums, only single-bit members are shown, as checkboxes checked from
 * the current value. EditValue then ORs the tags of checked nodes into the result. SelectorCreated
 * keeps the selector for EditValue and lets the edited object veto checkbox changes through
 * IValidateFlag.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Xml.Linq;
using gdml.Nodes;
using gdml.Properties;

namespace gdml.Design
{
	public class LocalizedEnumEditor<ENUM> : ObjectSelectorEditor 
		where ENUM : struct
	{
		static readonly Type t = typeof(ENUM);
		static readonly bool flags = typeof(ENUM).GetCustomAttributes(typeof(FlagsAttribute), false).Length != 0;
		object currentObject;
		Selector selector;

		public LocalizedEnumEditor() { }

		/// <summary>
		/// Virtual; LocalizedEnumEditorNoFlags returns false here, so a flags enum is edited as a
		/// single choice.
		/// </summary>
		public virtual bool Flags {
			get { return flags; }
		}

		public override void SelectorCreated(ITypeDescriptorContext context, Selector selector)
		{
			this.selector = selector;
			if (Flags)
			{
				selector.CheckBoxes = true;
			}

			selector.BeforeCheck += (sender, e) =>
			{
				var instance = context.Instance as IValidateFlag;
				if (instance != null)
				{
					// In BeforeCheck, Node.Checked still holds the state before the toggle;
					// setting Cancel leaves the box unchanged.
					e.Cancel = !instance.ValidateFlag(e.Node.Checked, context.PropertyDescriptor, (e.Node as SelectorNode).value);
				}
			};

			selector.Started += (sender, e) =>
			{
				selector.SetSelection(null, selector.Nodes);
			};

			base.SelectorCreated(context, selector);
		}

		protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			base.FillTreeWithData(selector, context, provider);
			currentObject = context.PropertyDescriptor.GetValue(context.Instance);
			ulong currentvalue;
			if (currentObject == null)
			{
				// A null current value counts as 0, so no flag box starts checked.
				currentvalue = 0;
			}
			else
			{
				currentvalue = ((IConvertible)currentObject).ToUInt64(System.Globalization.CultureInfo.InvariantCulture);
			}
			var attrs = t.GetCustomAttributes(typeof(System.ComponentModel.TypeConverterAttribute), false);
			System.ComponentModel.TypeConverter converter = new TypeConverter();
			if (attrs.Length > 0)
			{
				// The converter type is resolved by name and built with no arguments. Without the
				// attribute, a plain TypeConverter labels nodes with the member's ToString text.
				converter = Activator.CreateInstance(Type.GetType((attrs[0] as System.ComponentModel.TypeConverterAttribute).ConverterTypeName)) as System.ComponentModel.TypeConverter;
			}
			foreach (ENUM val in Enum.GetValues(t))
			{
				var memberBits = ((IConvertible)val).ToUInt64(System.Globalization.CultureInfo.InvariantCulture);
				SelectorNode node;
				if (Flags)
				{
					var setBits = 0;
					// Counts set bits from the top bit down. Members with 0 or several bits, such
					// as 0 or 3, are skipped, so each checkbox stands for one flag.
					for (ulong mask = 0x8000000000000000UL; mask > 0; mask >>= 1)
					{
						if ((memberBits & mask) > 0)
							setBits++;
					}
					if (setBits != 1)
						continue;
				}
				node = selector.AddNode(converter.ConvertToString(val), val);
				// EditValue reads this ulong back to rebuild the value.
				node.Tag = memberBits;
				if (Flags)
				{
					node.Checked = (currentvalue & memberBits) != 0;
				}
			}
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			value = base.EditValue(context, provider, value);
			if (Flags && selector != null)
			{
				ulong checkedBits = 0;
				// The value is rebuilt from scratch over top-level nodes only. Checked nodes
				// tagged 1 and 4 give 5, and a node whose Tag is not a ulong adds nothing.
				foreach (TreeNode selectedNode in selector.Nodes)
				{
					ulong bit = 0;
					if (selectedNode.Tag is ulong) bit = (ulong)selectedNode.Tag;
					if (selectedNode.Checked)
					{
						checkedBits |= bit;
					}
				}
				return Enum.ToObject(t, checkedBits);
			}
			return value;
		}
	}

	internal class NullableLocalizedEnumEditor<ENUM> : LocalizedEnumEditor<ENUM>
		where ENUM : struct
	{
			public NullableLocalizedEnumEditor() { }
			
			protected override void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
			{
				base.FillTreeWithData(selector, context, provider);

				// The null entry carries no ulong Tag, so in flags mode it never contributes bits.
				var node = new SelectorNode(Properties.Resources.PropEmpty, null);

				selector.Nodes.Insert(0, node);
			}
	}

	public class LocalizedEnumEditorNoFlags<ENUM> : LocalizedEnumEditor<ENUM>
		where ENUM : struct
	{
		public LocalizedEnumEditorNoFlags() {
		}

		public override bool Flags => false;
	}
}
