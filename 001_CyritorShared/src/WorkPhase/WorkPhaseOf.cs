/*
 * Field attribute that attaches a work-phase kind, exposed read-only through Kind.
 */
using System;

namespace Cyritor.Shared.WorkPhase
{
  [AttributeUsage(AttributeTargets.Field)]
  public class WorkPhaseOf : Attribute {
    public WorkPhaseOf(WorkPhaseKind kind) {
      Kind = kind;
    }

    public WorkPhaseKind Kind { get; }
  }
}
