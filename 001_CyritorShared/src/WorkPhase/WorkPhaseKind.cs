namespace Cyritor.Shared.WorkPhase
{
    public enum WorkPhaseKind
    {
    }
}
