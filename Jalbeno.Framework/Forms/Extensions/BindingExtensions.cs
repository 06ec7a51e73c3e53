using System;
using System.Dynamic;
using System.Linq.Expressions;
using System.Windows.Forms;

namespace Jalbeno.Framework.Forms.Extensions
{
    public static class BindingExtensions
    {
        /// <summary>
        /// Binds the control's property to the source's property, both named by lambdas; the source is updated when the
        /// control's value changes.
        /// </summary>
        public static Binding Bind<TControl, TSource>(this TControl control, Expression<Func<TControl, object>> controlProperty, BindingSource source, Expression<Func<TSource, object>> sourceProperty)
            where TControl : Control
        {
            return Bind(control, MemberName(controlProperty.Body), source, MemberName(sourceProperty.Body));
        }

        /// <summary>
        /// As above, with the source's property named by a dynamic lambda such as p => p.Name.
        /// </summary>
        public static Binding Bind<TControl>(this TControl control, Expression<Func<TControl, object>> controlProperty, BindingSource source, Func<dynamic, object> sourceProperty)
            where TControl : Control
        {
            var recorder = new MemberRecorder();
            sourceProperty(recorder);
            return Bind(control, MemberName(controlProperty.Body), source, recorder.Name);
        }

        private static Binding Bind(Control control, string controlProperty, BindingSource source, string sourceProperty)
        {
            return control.DataBindings.Add(controlProperty, source, sourceProperty, true, DataSourceUpdateMode.OnPropertyChanged);
        }

        private static string MemberName(Expression body)
        {
            if (body is UnaryExpression unary)
                body = unary.Operand;
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>
        /// Records the name of the member a dynamic lambda reads.
        /// </summary>
        private class MemberRecorder : DynamicObject
        {
            public string Name { get; private set; }

            public override bool TryGetMember(GetMemberBinder binder, out object result)
            {
                Name = binder.Name;
                result = null;
                return true;
            }
        }
    }
}
