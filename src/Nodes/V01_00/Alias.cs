namespace gdml.Nodes.V01_00
{
    using System;
    using System.Collections.ObjectModel;
    using gdml.Attributes;
    using gdml.IO;
    using gdml.Visitors;

    /// <summary>
    /// Maps alias names to node names through a list of AliasPair entries. The schema asks for at
    /// least one pair (1..unbounded), but a new Alias starts with none.
    /// </summary>
    [Serializable()]
    public class Alias : __Node
    {
        #region Fields

        [GDMLElement(1, uint.MaxValue)]
        private ObservableCollection<AliasPair> aliasPairs;

        #endregion Fields

        #region Constructors

        public Alias()
            : base()
        {
            this.AliasPairs = new ObservableCollection<AliasPair>();
        }

        #endregion Constructors

        #region Methods

        public override object Clone()
        {
            Alias clone = base.Clone() as Alias;
            clone.AliasPairs = new ObservableCollection<AliasPair>(ListClone(this.aliasPairs));
            return clone;
        }

        public override GdmlVersion GdmlVersion
        {
            get
            {
                return GdmlVersion.V01_00;
            }
        }

        internal override void FillMembersFrom(__Node node, GdmlVersion useVersion)
        {
            // node must be an Alias, otherwise source is null and the next line throws.
            Alias source = node as Alias;
            this.AliasPairs = ConvertList(useVersion, source.AliasPairs);

            base.FillMembersFrom(node, useVersion);
        }

        public override void Accept(VisitorBase v)
        {
            v.VisitAlias(this);
        }

        public override void VisitChildren(VisitorBase v)
        {
            base.VisitChildren(v);

            foreach (AliasPair ap in this.aliasPairs)
            {
                ap.Accept(v);
            }
        }

        #endregion Methods

        #region Properties

        public ObservableCollection<AliasPair> AliasPairs
        {
            get { return this.aliasPairs; }
            internal set { _ = SetElementCollection(ref this.aliasPairs, value); }
        }

        /// <summary>
        /// Gets or sets the name that is used in the external programm for the name of the "Axis" element.<br />
        /// Setting this name will automatically create a new <see cref="AliasPair"/> instance,
        /// if no <see cref="AliasPair"/> exists in the <see cref="AliasPairs"/> collection.
        /// </summary>
        public string this[string alias]
        {
            get
            {
                // Returns null both when the alias is missing and when its pair has a null
                // NodeName; the two cases cannot be told apart here.
                if (this.TryGetByAlias(alias, out AliasPair aliasPair))
                {
                    return aliasPair.NodeName;
                }
                else
                {
                    return null;
                }
            }
            set
            {
                // Assigning adds or updates but never removes: setting null stores a pair with a
                // null NodeName.
                if (!this.TryGetByAlias(alias, out AliasPair aliasPair))
                {
                    // alias does not exists -> create new name
                    aliasPair = new AliasPair();
                    aliasPair.AliasName = alias;
                    aliasPair.NodeName = value;
                    // The pair is fully set up before it is added, so collection-change listeners
                    // already see both names.
                    this.AliasPairs.Add(aliasPair);
                }
                else
                {
                    // alias does exist -> change node name
                    aliasPair.NodeName = value;
                }
            }
        }

        /// <summary>
        /// Tries to find an <see cref="AliasPair"/> instance in the <see cref="AliasPairs"/> coll.
        /// whose <see cref="AliasPair.AliasName"/> is identical the the given <paramref name="alias"/> string.
        /// Returns true on success, otherwise false.
        /// </summary>
        /// <param name="alias">Name of an alias to search for.</param>
        /// <param name="pair">Output variable that holds the instance of the alias pair with the given alias or null if not found.</param>
        /// <returns>True when found, otherwise false.</returns>
        public bool TryGetByAlias(string alias, out AliasPair pair)
        {
            pair = null;
            // First match wins; a later pair with the same AliasName is never returned. Comparison
            // is ordinal and case-sensitive.
            foreach (AliasPair axisAlias in this.AliasPairs)
            {
                if (axisAlias.AliasName == alias)
                {
                    pair = axisAlias;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Tries to find an <see cref="AliasPair"/> instance in the <see cref="AliasPairs"/> coll.
        /// whose <see cref="AliasPair.NodeName"/> is identical the the given <paramref name="nodeName"/> string.
        /// Returns true on success, otherwise false.
        /// </summary>
        /// <param name="nodeName">Node name to search for.</param>
        /// <param name="pair">Output variable that holds the instance of the alias pair with the given node name or null if not found.</param>
        /// <returns>True when found, otherwise false.</returns>
        public bool TryGetByName(string nodeName, out AliasPair pair)
        {
            pair = null;
            // Several aliases may point at the same node name; only the first such pair is
            // returned.
            foreach (AliasPair axisAlias in this.AliasPairs)
            {
                if (axisAlias.NodeName == nodeName)
                {
                    pair = axisAlias;
                    return true;
                }
            }
            return false;
        }

        #endregion Properties
    }
}
