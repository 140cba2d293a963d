namespace gdml.Nodes.V01_00
{
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Text.RegularExpressions;

    /// <summary>
    /// Base for maps that hold components and look them up by component name or node name. Every
    /// lookup scans the collection in order and returns the first hit, so with duplicate names only
    /// the earliest matching entry is found.
    /// </summary>
    public abstract class _ComponentMap : __Node
    {
        #region Fields

        /// <summary>
        /// <para> This element is used to structure the components within the G-CODE simulation.</para>
        /// <para><c>XSD Path: Tools/ToolData/ToolMap/Components/Component</c></para>
        /// </summary>
        [GDMLElement(0, uint.MaxValue)]
        private ObservableCollection<_Component> components;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Initializes a new instance of a <see cref="_ComponentMap"/>.
        /// </summary>
        public _ComponentMap()
            : base()
        {
            // Starts empty rather than null, so the lookups and VisitChildren can iterate without
            // a null check.
            this.Components = new ObservableCollection<_Component>();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Returns a deep copy.
        /// </summary>
        /// <returns></returns>
        public override object Clone()
        {
            _ComponentMap clone = base.Clone() as _ComponentMap;
            // The clone gets a new collection instance, so adding or removing components on either
            // copy leaves the other's list untouched.
            clone.Components = new ObservableCollection<_Component>(ListClone(this.components));
            return clone;
        }

        /// <summary>
        /// Copies the values from the given node into the current instance.
        /// </summary>
        /// <param name="node">Node to read values from.</param>
        /// <param name="useVersion">Version to use when reading the node.</param>
        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be a _ComponentMap; any other type leaves source null and the next line
            // throws a NullReferenceException.
            _ComponentMap source = node as _ComponentMap;
            this.Components = ConvertAbstractList(useVersion, source.Components);
            base.FillMembersFrom(node, useVersion);
        }

        public override void VisitChildren(VisitorBase v)
        {
            // Base children are visited before the components, and the components in collection
            // order.
            base.VisitChildren(v);

            foreach (_Component component in this.components)
            {
                component.Accept(v);
            }
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// Gets or sets the component(s) for this mapping. <br />
        /// <br />
        /// This element is used to structure the components within a tool within the G-CODE
        /// simulation. <br />
        /// <br />
        /// <para><c>XSD Path: Tools/ToolData/ToolMap/Components/Component</c></para>
        /// </summary>
        public ObservableCollection<_Component> Components
        {
            get
            {
                return this.components;
            }
            // Internal setter: code outside the assembly can change the list's contents but cannot
            // swap the list itself.
            internal set
            {
                _ = SetElementCollection(ref this.components, value);
            }
        }

        #endregion Properties

        #region Other Methods

        /// <summary>
        /// Try to obtain a <see cref="_Component"/> instance from this
        /// <see cref="_ComponentMap"/> that has the given component name. The out parameter
        /// <paramref name="component"/> will hold the instance of the <see cref="_Component"/> and
        /// <paramref name="component"/> will hold null if not found. The generic argument marks
        /// the type of the component that we are looking for and it must derive from
        /// <see cref="_Component"/>.
        /// </summary>
        /// <typeparam name="TComponent"></typeparam>
        /// <param name="componentName"></param>
        /// <param name="component"></param>
        /// <returns></returns>
        public bool TryGetComponentByName<TComponent>(string componentName, out TComponent component) where TComponent : _Component
        {
            // A component whose name matches but whose type is not TComponent is skipped and
            // the scan goes on, so a later entry with the same name and the right type can still
            // be returned.
            foreach (_Component comp in this.components)
            {
                // Ordinal, case-sensitive comparison; a null componentName matches components
                // whose ComponentName is null.
                if (comp.ComponentName == componentName)
                {
                    if (comp is TComponent)
                    {
                        component = comp as TComponent;
                        return true;
                    }
                }
            }
            component = null;
            return false;
        }

        /// <summary>
        /// Checks if a given name is used as <see cref="ComponentName"/> in this
        /// <see cref="_ComponentMap"/>.
        /// </summary>
        /// <param name="componentName">
        /// The name which might be a valid <see cref="ComponentName"/> within this
        /// <see cref="_ComponentMap"/>.
        /// </param>
        /// <returns>True if the name exists as <see cref="ComponentName"/> otherwise False.</returns>
        public bool NameExists(string componentName)
        {
            foreach (_Component comp in this.components)
            {
                if (comp.ComponentName == componentName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Try to obtain a <see cref="_Component"/> instance from this
        /// <see cref="_ComponentMap"/> that has the given node name. The out parameter
        /// <paramref name="component"/> will hold the instance of the <see cref="_Component"/> and
        /// <paramref name="component"/> will hold null if not found. The generic argument marks
        /// the type of the component that we are looking for and it must derive from
        /// <see cref="_Component"/>.
        /// </summary>
        /// <typeparam name="TComponent"></typeparam>
        /// <param name="nodeName"></param>
        /// <param name="component"></param>
        /// <returns></returns>
        public bool TryGetComponentByNodeName<TComponent>(string nodeName, out TComponent component) where TComponent : _Component
        {
            foreach (_Component comp in this.components)
            {
                if (comp.NodeName == nodeName)
                {
                    if (comp is TComponent)
                    {
                        component = comp as TComponent;
                        return true;
                    }
                }
            }
            component = null;
            return false;
        }

        /// <summary>
        /// Tries to find all components that either:<br />
        /// - have a <see cref="_Component.NodeName"/> that represents a POSIX regex found within <paramref name="nodeName"/>
        /// - or have a <see cref="_Component.NodeName"/> that is contained as a suffix of <paramref name="nodeName"/><br />
        /// If no component is found, the <paramref name="foundComponents"/> collection will only be empty but not be null.<br />
        /// Returns true if at least one component was found.
        /// </summary>
        /// <typeparam name="TComponent"></typeparam>
        /// <param name="nodeName"></param>
        /// <param name="foundComponents"></param>
        /// <returns></returns>
        public bool TryGetComponentByNodeNameSuffix<TComponent>(string nodeName, ICollection<TComponent> foundComponents) where TComponent : class
        {
            // Cleared first so the result reflects only this call, even when the caller reuses the
            // collection.
            foundComponents.Clear();
            foreach (_Component comp in this.components)
            {
                // A backslash in NodeName marks it as a pattern. "\*" stands for a literal star, any
                // other backslash becomes ".*" and the match is unanchored, so "Spindle\Tool"
                // becomes "Spindle.*Tool" and matches "MainSpindle2_ToolA".
                if (comp.NodeName != null && comp.NodeName.Contains("\\"))
                {
                    // regex detected
                    string pattern = comp.NodeName.Replace("\\*", "[*]").Replace("\\", ".*");
                    if (Regex.IsMatch(nodeName, pattern) && comp is TComponent)
                    {
                        foundComponents.Add(comp as TComponent);
                    }
                    // Pattern components never fall through to the suffix test, even when their
                    // pattern does not match.
                    continue;
                }

                // Plain names match as a suffix: NodeName "Tool" matches "Spindle_Tool". nodeName
                // must not be null, since both this test and Regex.IsMatch throw on it.
                if (comp.NodeName != null && nodeName.EndsWith(comp.NodeName) && comp is TComponent)
                {
                    foundComponents.Add(comp as TComponent);
                }
            }
            return foundComponents.Count > 0;
        }

        /// <summary>
        /// Checks if a given name is used as <see cref="NodeName"/> in this
        /// <see cref="_ComponentMap"/>.
        /// </summary>
        /// <param name="nodeName">The name which might be a valid <see cref="NodeName"/> within this <see cref="_ComponentMap"/>.</param>
        /// <returns>True if the name exists as <see cref="NodeName"/> otherwise False.</returns>
        public bool NodeNameExists(string nodeName)
        {
            foreach (_Component comp in this.components)
            {
                if (comp.NodeName == nodeName)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion Other Methods
    }
}
