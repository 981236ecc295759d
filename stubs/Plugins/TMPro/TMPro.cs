// Stand-in for TextMesh Pro: only the namespace, which RelicManager names in a using directive.
namespace TMPro
{
}
