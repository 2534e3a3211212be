// The namespace is named by a using line only; it holds nothing.
namespace weldarel.api.pojo
{
}
