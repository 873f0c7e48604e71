// The two shipped designer files (src/Resource.Designer.cs and src/Resource.2.Designer.cs, kept as
// generated) each mark the partial class Resource with GeneratedCodeAttribute, which allows one
// use per class. Resource.Designer.cs names it without global::, so inside namespace SELRIVIA.Droid
// it finds this attribute of the same name first, and the class carries each attribute once.
namespace SELRIVIA.Droid.System.CodeDom.Compiler
{
    [global::System.AttributeUsage(global::System.AttributeTargets.Class)]
    sealed class GeneratedCodeAttribute : global::System.Attribute
    {
        public GeneratedCodeAttribute(string tool, string version)
        {
        }
    }
}
