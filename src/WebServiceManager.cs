using UnityEngine;
using ZalraVio.Gaming.Engine;

/// <summary>
/// Scene component for _WebServiceManager, whose Awake builds the service URLs.
/// </summary>
public class WebServiceManager : _WebServiceManager
{
}
