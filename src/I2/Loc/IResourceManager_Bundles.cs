/*
 * Loads an asset of the requested type from a bundle by path.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

namespace I2.Loc
{
    public interface IResourceManager_Bundles
    {
        Object LoadFromBundle  (string path, Type assetType);
    }
}
