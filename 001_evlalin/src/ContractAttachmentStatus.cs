/*
 * Contract attachment state, Active (0) or Deleted (1).
 */
namespace evlalin;

public enum ContractAttachmentStatus
{
    Active,
    Deleted
}
