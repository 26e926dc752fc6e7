/*
 * Acknowledgement kinds; only TaskETAChanged, value 0, is defined.
 */
namespace evlalin;

public enum WorkOrderAcknowledgeType
{
    TaskETAChanged
}
