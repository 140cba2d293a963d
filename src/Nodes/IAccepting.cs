/*
 * Visitor support: a node accepts a VisitorBase and can also visit its children with it.
 */
using gdml.Visitors;

namespace gdml.Nodes
{
	public interface IAccepting
	{
		void Accept(VisitorBase v);
		void VisitChildren(VisitorBase v);
	}
}
