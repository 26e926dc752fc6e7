/*
 * Persisted entity with an Id and New flag, saved and loaded by id asynchronously.
 */
using System.Threading.Tasks;

namespace evlalin;

public interface ISaveLoadable
{
    int Id { get; }

    bool New { get; }
        
    Task Save();

    Task Load(int id);
}
