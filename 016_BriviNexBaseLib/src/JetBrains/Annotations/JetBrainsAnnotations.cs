using System;

// ReSharper disable CheckNamespace
namespace JetBrains.Annotations
// ReSharper restore CheckNamespace
{
    /// <summary>
    /// Indicates that value of the marked element could be <c>null</c> sometimes,
    /// so the check for <c>null</c> is necessary before its usage.
    /// </summary>                                                                                  
    /// <example><code>
    /// [CanBeNull]
    /// public object Test() { return null; }
    /// public void UseTest() {
    ///   var p = Test();
    ///   var s = p.ToString(); // Warning: Possible 'System.NullReferenceException'
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | 
                    AttributeTargets.Property |
                    AttributeTargets.Field |
                    AttributeTargets.Parameter |
                    AttributeTargets.Delegate)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class CanBeNullAttribute : Attribute { public CanBeNullAttribute() { } }

    /// <summary>
    /// Indicates that value of the marked element could never be <c>null</c>.
    /// </summary>                                                                              
    /// <example><code>
    /// [NotNull]
    /// public object Foo() {
    ///   return null; // Warning: Possible 'null' assignment
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | 
                    AttributeTargets.Property |
                    AttributeTargets.Field |
                    AttributeTargets.Parameter |
                    AttributeTargets.Delegate)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class NotNullAttribute : Attribute { public NotNullAttribute() { } }

    /// <summary>
    /// Indicates that the marked symbol is part of the public API and therefore should not be treated as unused.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [MeansImplicitUse]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PublicAPIAttribute : Attribute {
        public PublicAPIAttribute() { }
        /// <summary>
        /// The comment argument is for readers of the source; nothing in this class stores it.
        /// </summary>
        public PublicAPIAttribute([NotNull] string comment) { }
    }

    /// <summary>
    /// Indicates whether the marked element should be localized.
    /// </summary>                                            
    /// <example><code>
    /// [LocalizationRequired(true)]
    /// public class Foo {
    ///   private string str = "my string"; // Warning: Localizable string
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.All)]
    [System.Runtime.InteropServices.ComVisible(false)]
    public sealed class LocalizationRequiredAttribute : Attribute
    {
        /// <summary>
        /// Required is positional, so every usage must state it; for example
        /// [LocalizationRequired(false)] marks an element as not needing localization.
        /// </summary>
        public LocalizationRequiredAttribute(bool @required)
        {
            Required = @required;
        }

        /// <summary>
        /// The public setter allows a named argument after the positional one. Named arguments are
        /// applied after the constructor runs, so [LocalizationRequired(true, Required = false)]
        /// ends with false.
        /// </summary>
        public bool Required { get; set; }

        /// <summary>
        /// Equality is by value: two instances are equal exactly when their Required flags match,
        /// whatever their identity.
        /// </summary>
        public override bool Equals([CanBeNull] object obj)
        {
            // A null argument or any other type gives null here, so Equals returns false for it.
            var attribute = obj as LocalizationRequiredAttribute;
            return attribute != null && attribute.Required == Required;
        }

        public override int GetHashCode()
        {
            // The base attribute hash is read from instance fields, and the only field here backs
            // Required, so instances with equal Required hash alike.
            return base.GetHashCode();
        }
    }

    /// <summary>
    /// Indicates that the value of the marked type (or its derivatives)
    /// cannot be compared using '==' or '!=' operators.
    /// There is only exception to compare with <c>null</c>, it is permitted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class CannotApplyEqualityOperatorAttribute : Attribute { public CannotApplyEqualityOperatorAttribute() { } }

    /// <summary>
    /// Indicates that a parameter is a delegate or an enumerable that is completely handled
    /// while the invoked method is on the stack.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class InstantHandleAttribute : Attribute { public InstantHandleAttribute() { } }

    /// <summary>
    /// Indicates that the method does not make any observable state changes.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class PureAttribute : Attribute { public PureAttribute() { } }

    /// <summary>
    /// Indicates that the marked method is assertion method, i.e. it halts control flow if
    /// one of the conditions is satisfied.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AssertionMethodAttribute : Attribute { public AssertionMethodAttribute() { } }

    /// <summary>
    /// Indicates that the assertion method throws or terminates a program
    /// if one of the assertion conditions is satisfied.
    /// Simply said, it means <i>"does not return"</i>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class TerminatesProgramAttribute : Attribute { public TerminatesProgramAttribute() { } }

    /// <summary>
    /// Indicates that the function argument should be string literal and match one
    /// of the parameters of the caller function. For example, <see cref="ArgumentNullException"/> has such
    /// parameter.
    /// </summary>
    /// <example><code>
    /// void Foo(string param) {
    ///   if (param == null)
    ///     throw new ArgumentNullException("par"); // Warning: Cannot resolve symbol 'par'
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class InvokerParameterNameAttribute : Attribute { public InvokerParameterNameAttribute() { } }

    /// <summary>
    /// Indicates the file path reference used as base path for related VFS items.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public class PathReferenceAttribute : Attribute
    {
        /// <summary>
        /// Leaves BasePath null. The MVC view and area attributes derive from this class and always
        /// go through this constructor.
        /// </summary>
        public PathReferenceAttribute() { }

        /// <summary>
        /// The parameter carries this same attribute, so the base path argument is itself annotated
        /// as a path reference.
        /// </summary>
        public PathReferenceAttribute([NotNull, PathReference] string basePath)
        {
            // Stored as given; no check or normalization happens here.
            BasePath = basePath;
        }

        #pragma warning disable 1591
        /// <summary>
        /// The private setter fixes the value at construction, so it stays null after the
        /// parameterless constructor.
        /// </summary>
        public string BasePath { get; private set; }
        #pragma warning restore 1591
    }
}

// ReSharper disable InconsistentNaming
namespace JetBrains.Annotations
// ReSharper restore InconsistentNaming
{
    /// <summary>
    /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC controller.
    /// If applied to a method, the MVC controller name is calculated implicitly from the context.
    /// Use this attribute for custom wrappers similar to <code>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String, String)</code>
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcControllerAttribute : Attribute {
        /// <summary>
        /// Set only by the string constructor; it stays null when the parameterless one is used.
        /// </summary>
        public string AnonymousProperty { get; private set; }

        public AspMvcControllerAttribute() { }

        public AspMvcControllerAttribute([NotNull] string anonymousProperty) {
            AnonymousProperty = anonymousProperty;
        }
    }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of an attribute,
    /// indicates that this parameter is an MVC master.
    /// </summary>
    /// <example><code>
    /// [NotNull] public static string SomeParameter([AspMvcMaster] string value)
    /// {
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcMasterAttribute : Attribute { public AspMvcMasterAttribute() { } }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of an attribute,
    /// indicates that this parameter is an MVC model.
    /// </summary>
    /// <example><code>
    /// [NotNull] public static string ToHtmlString(this HtmlHelper htmlHelper, [AspMvcModelType] object model) {
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcModelTypeAttribute : Attribute { public AspMvcModelTypeAttribute() { } }

    /// <summary>
    /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC view.
    /// If applied to a method, the MVC view name is calculated implicitly from the context.
    /// </summary>
    /// <example><code>
    /// public ActionResult Foo()
    /// {
    ///   return View(); // the view name will be calculated from Foo
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcViewAttribute : PathReferenceAttribute { public AspMvcViewAttribute() { } }

    /// <summary>
    /// ASP.NET MVC attribute. When applied to a parameter of an attribute,
    /// indicates that this parameter is an MVC template.
    /// </summary>
    /// <example><code>
    /// [NotNull] public static string SomeParameter([AspMvcTemplate] string value)
    /// {
    /// }
    /// </code></example>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcTemplateAttribute : Attribute { public AspMvcTemplateAttribute() { } }

    /// <summary>
    /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC action.
    /// If applied to a method, the MVC action name is calculated implicitly from the context.
    /// Use this attribute for custom wrappers similar to
    /// <code>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String)</code>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcActionAttribute : Attribute {
        /// <summary>
        /// Set only by the string constructor; it stays null when the parameterless one is used.
        /// </summary>
        public string AnonymousProperty { get; private set; }

        public AspMvcActionAttribute() { }

        public AspMvcActionAttribute([NotNull] string anonymousProperty) {
            AnonymousProperty = anonymousProperty;
        }
    }

    /// <summary>
    /// ASP.NET MVC attribute. If applied to a parameter, indicates that the parameter is an MVC area.
    /// Use this attribute for custom wrappers similar to
    /// <code>System.Web.Mvc.Html.ChildActionExtensions.RenderAction(HtmlHelper, String)</code>.
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter)]
    [System.Runtime.InteropServices.ComVisible(false)]
    [BriviNex.BaseLib.Testing.Tester("BriviNex.UnitTestLib.Testers.DefaultCtorTester, BriviNex.UnitTestLib, Version=5.81.485.1, Culture=neutral, PublicKeyToken=c45dd07c296c13ff")]
    public sealed class AspMvcAreaAttribute : PathReferenceAttribute {
        /// <summary>
        /// This sits beside the inherited BasePath, which no constructor here sets, so BasePath
        /// stays null for every area attribute.
        /// </summary>
        public string AnonymousProperty { get; private set; }

        public AspMvcAreaAttribute() { }

        public AspMvcAreaAttribute([NotNull] string anonymousProperty)
        {
            AnonymousProperty = anonymousProperty;
        }
    }
}
