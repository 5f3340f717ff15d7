/*
 * A model is updated one property at a time by int key and typed value (int, uint or string), with
 * hooks for updates, add and remove.
 */
using UnityEngine;


public interface IServerDrivenDataModel
{

    int Id { get; set; }

    void OnUpdateInt(int key, int val);
    void OnUpdateUint(int key, uint val);
    void OnUpdateString(int key, string val);

    void OnPropertyUpdated();

    void OnAdd();

    void OnRemove();

    void InitFromAttributes();

    bool IsValid();
}
