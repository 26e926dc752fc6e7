/*
 * Lets sections and meta sections be ordered by priority and receive items, new or taken from
 * another section.
 */
using System.Threading.Tasks;

namespace evlalin;

public interface IContractSectionOrMetaSection
{
    int OrderPriority { get; set; }
    
    string Name { get; }
    
    Task AddItemAsync(int itemId, string productName, eProductType productType, int qty);
    
    Task AddItemFromOtherSectionAsync(eContractItem item);
    
    Task AddItemFromOtherMetaSectionAsync(eContractMetaItem metaItem);
}
