/*
 * Reads a model's int and string properties by key, singly or as iterators of key-value pairs.
 */
using System.Collections.Generic;

public interface IServerDrivenDataPropsIterator
{
    IEnumerator<KeyValuePair<int, int>> GetIntValIterator();

    IEnumerator<KeyValuePair<int, string>> GetStringValIterator();

    int GetInt(int key);

    string GetString(int key);
}
