using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace gdml.Design
{
	/// <summary>
	/// Drop-down editor that lets the user pick a value from a tree. Like the framework's
	/// ObjectSelectorEditor, but with the SelectorCreated hook and the Selector.Started event.
	/// </summary>
	public class ObjectSelectorEditor : UITypeEditor
	{
		Selector selector;

		public ObjectSelectorEditor() { }

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.DropDown;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (provider == null)
				return value;
			var edSvc = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
			if (edSvc == null)
				return value;

			// The selector is created once and reused, so SelectorCreated runs only for the first
			// edit of this editor instance.
			if (selector == null)
			{
				selector = new Selector();
				SelectorCreated(context, selector);
			}

			FillTreeWithData(selector, context, provider);
			// The current value is selected after the fill, and before Started, so Started
			// handlers can still change the selection.
			selector.SetSelection(value, selector.Nodes);
			selector.Start(edSvc);
			edSvc.DropDownControl(selector);

			// Closing without a pick (Escape, or a click outside) keeps the original value.
			if (selector.ChosenNode != null)
				return selector.ChosenNode.value;
			return value;
		}

		/// <summary>
		/// Called once, right after the selector is created, so a subclass can configure it and
		/// hook its events. The base does nothing.
		/// </summary>
		public virtual void SelectorCreated(ITypeDescriptorContext context, Selector selector)
		{
		}

		/// <summary>
		/// Fills the selector before each drop-down. The base only clears the nodes and the
		/// selection; EditValue selects the current value once the fill is done.
		/// </summary>
		protected virtual void FillTreeWithData(Selector selector, ITypeDescriptorContext context, IServiceProvider provider)
		{
			selector.Nodes.Clear();
			selector.SelectedNode = null;
		}

		/// <summary>
		/// The tree shown in the drop-down. A click on a node's label or image, or Enter, picks
		/// the node and closes the drop-down; a click on a checkbox does not.
		/// </summary>
		public class Selector : TreeView
		{
			IWindowsFormsEditorService edSvc;

			public Selector()
			{
				BorderStyle = BorderStyle.None;
				HideSelection = false;
				HotTracking = true;
			}

			/// <summary>
			/// Raised each time the drop-down is about to be shown, after the tree is filled.
			/// </summary>
			public event EventHandler Started;

			/// <summary>
			/// The node the user picked in the current drop-down, or null.
			/// </summary>
			public SelectorNode ChosenNode { get; private set; }

			/// <summary>
			/// Prepares a new drop-down: forgets the previous pick and raises Started.
			/// </summary>
			public void Start(IWindowsFormsEditorService editorService)
			{
				edSvc = editorService;
				ChosenNode = null;
				OnStarted(EventArgs.Empty);
			}

			protected virtual void OnStarted(EventArgs e)
			{
				Started?.Invoke(this, e);
			}

			/// <summary>
			/// Adds a root node.
			/// </summary>
			public SelectorNode AddNode(string label, object value)
			{
				var node = new SelectorNode(label, value);
				Nodes.Add(node);
				return node;
			}

			/// <summary>
			/// Selects the first node, searched depth first, whose value Equals the given one. The
			/// selection is left unchanged when none matches.
			/// </summary>
			public bool SetSelection(object value, TreeNodeCollection nodes)
			{
				foreach (TreeNode n in nodes)
				{
					var node = n as SelectorNode;
					if (node != null && Equals(node.value, value))
					{
						SelectedNode = node;
						return true;
					}
					if (SetSelection(value, n.Nodes))
						return true;
				}
				return false;
			}

			void Choose(SelectorNode node)
			{
				if (node == null)
					return;
				ChosenNode = node;
				if (edSvc != null)
					edSvc.CloseDropDown();
			}

			protected override void OnNodeMouseClick(TreeNodeMouseClickEventArgs e)
			{
				base.OnNodeMouseClick(e);
				if (e.Button != MouseButtons.Left)
					return;
				var hit = HitTest(e.Location);
				if (hit.Location == TreeViewHitTestLocations.Label || hit.Location == TreeViewHitTestLocations.Image)
					Choose(e.Node as SelectorNode);
			}

			protected override bool IsInputKey(Keys keyData)
			{
				// Otherwise Enter is taken as a dialog key and never reaches OnKeyDown.
				if (keyData == Keys.Return)
					return true;
				return base.IsInputKey(keyData);
			}

			protected override void OnKeyDown(KeyEventArgs e)
			{
				if (e.KeyCode == Keys.Return && SelectedNode is SelectorNode)
				{
					e.Handled = true;
					Choose(SelectedNode as SelectorNode);
					return;
				}
				base.OnKeyDown(e);
			}
		}

		/// <summary>
		/// A tree node carrying the value it stands for.
		/// </summary>
		public class SelectorNode : TreeNode
		{
			public object value;

			public SelectorNode(string label, object value) : base(label)
			{
				this.value = value;
			}
		}
	}
}
