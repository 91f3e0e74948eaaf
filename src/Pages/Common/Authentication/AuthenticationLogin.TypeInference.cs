/*
 * Builds the generic P11Input, P11Checkbox and ValidationMessage components of the login markup
 * into a render tree, with TValue fixed by the types of the value and callback arguments. Each
 * public helper pairs every sequence number with its argument under a fixed parameter name and
 * passes these triples to Open, which adds one component frame. The helpers ending in _5, _8, _9,
 * _10 and _11 only forward their arguments unchanged to those ending in _4, _6, _7, _3 and _3. The
 * names and order set in those targets therefore hold for the forwarders too.
 */
using global::Microsoft.AspNetCore.Components;
using global::Microsoft.AspNetCore.Components.Rendering;
using global::System.Linq.Expressions;

// The type-inference helpers that Razor generates for the generic components of AuthenticationLogin's
// markup (its compiled BuildRenderTree calls them): each opens the component and sets its parameters.
namespace __Blazor.galteVio.Shared.Pages.Common.Authentication.AuthenticationLogin
{
    internal static class TypeInference
    {
        /// <summary>
        /// The caller's triples become the component's parameters; the IComponent constraint is
        /// what OpenComponent&lt;TComponent&gt; requires.
        /// </summary>
        private static void Open<TComponent>(RenderTreeBuilder builder, int seq, params (int Seq, string Name, object? Value)[] parameters)
            where TComponent : IComponent
        {
            // seq numbers the component frame, and each triple carries its own number; Blazor
            // matches frames between renders by these numbers, so each must stay constant for its
            // place in the markup.
            builder.OpenComponent<TComponent>(seq);
            // Parameters are added in array order, and all of them go in before CloseComponent,
            // since a component's attributes belong to its open frame.
            foreach (var (parameterSeq, name, value) in parameters)
            {
                builder.AddComponentParameter(parameterSeq, name, value);
            }
            // Closing here leaves the builder at the depth it had on entry, so helpers can be
            // called one after another.
            builder.CloseComponent();
        }

        /// <summary>
        /// Sets Label, Id, Name, AutoComplete and Description, then Value and ValueChanged; TValue
        /// is inferred from both __arg5 and __arg6, so a string Value needs an
        /// EventCallback&lt;string&gt;.
        /// </summary>
        public static void CreateP11Input_0<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, TValue __arg5, int __seq6, EventCallback<TValue> __arg6) =>
            Open<global::p11.UI.P11Input<TValue>>(__builder, seq, (__seq0, "Label", __arg0), (__seq1, "Id", __arg1), (__seq2, "Name", __arg2), (__seq3, "AutoComplete", __arg3), (__seq4, "Description", __arg4), (__seq5, "Value", __arg5), (__seq6, "ValueChanged", __arg6));

        /// <summary>
        /// As CreateP11Input_0, with a Type string added before Value.
        /// </summary>
        public static void CreateP11Input_1<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, string __arg5, int __seq6, TValue __arg6, int __seq7, EventCallback<TValue> __arg7) =>
            Open<global::p11.UI.P11Input<TValue>>(__builder, seq, (__seq0, "Label", __arg0), (__seq1, "Id", __arg1), (__seq2, "Name", __arg2), (__seq3, "AutoComplete", __arg3), (__seq4, "Description", __arg4), (__seq5, "Type", __arg5), (__seq6, "Value", __arg6), (__seq7, "ValueChanged", __arg7));

        /// <summary>
        /// Label is set before IsDisabled here, the reverse of CreateP11Checkbox_3.
        /// </summary>
        public static void CreateP11Checkbox_2<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, bool __arg1, int __seq2, string __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4) =>
            Open<global::p11.UI.P11Checkbox<TValue>>(__builder, seq, (__seq0, "Label", __arg0), (__seq1, "IsDisabled", __arg1), (__seq2, "Name", __arg2), (__seq3, "Value", __arg3), (__seq4, "ValueChanged", __arg4));

        public static void CreateP11Checkbox_3<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, bool __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4) =>
            Open<global::p11.UI.P11Checkbox<TValue>>(__builder, seq, (__seq0, "IsDisabled", __arg0), (__seq1, "Label", __arg1), (__seq2, "Name", __arg2), (__seq3, "Value", __arg3), (__seq4, "ValueChanged", __arg4));

        /// <summary>
        /// No Label or Description: only Id, Type, Name, AutoComplete, Value and ValueChanged.
        /// </summary>
        public static void CreateP11Input_4<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, TValue __arg4, int __seq5, EventCallback<TValue> __arg5) =>
            Open<global::p11.UI.P11Input<TValue>>(__builder, seq, (__seq0, "Id", __arg0), (__seq1, "Type", __arg1), (__seq2, "Name", __arg2), (__seq3, "AutoComplete", __arg3), (__seq4, "Value", __arg4), (__seq5, "ValueChanged", __arg5));

        /// <summary>
        /// Forwards as is to CreateP11Input_4, so editing that helper changes this input as well.
        /// </summary>
        public static void CreateP11Input_5<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, TValue __arg4, int __seq5, EventCallback<TValue> __arg5) =>
            CreateP11Input_4(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5);

        /// <summary>
        /// ValidationFor gets an expression naming the bound field, such as () =&gt;
        /// login.Password, and its TValue must match the TValue of Value.
        /// </summary>
        public static void CreateP11Input_6<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, string __arg5, int __seq6, Expression<Func<TValue>> __arg6, int __seq7, TValue __arg7, int __seq8, EventCallback<TValue> __arg8) =>
            Open<global::p11.UI.P11Input<TValue>>(__builder, seq, (__seq0, "Label", __arg0), (__seq1, "Id", __arg1), (__seq2, "Name", __arg2), (__seq3, "AutoComplete", __arg3), (__seq4, "Description", __arg4), (__seq5, "Type", __arg5), (__seq6, "ValidationFor", __arg6), (__seq7, "Value", __arg7), (__seq8, "ValueChanged", __arg8));

        /// <summary>
        /// ValidationMessage shows the messages that the form's EditContext holds for the field
        /// named by the For expression.
        /// </summary>
        public static void CreateValidationMessage_7<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) =>
            Open<global::Microsoft.AspNetCore.Components.Forms.ValidationMessage<TValue>>(__builder, seq, (__seq0, "For", __arg0));

        /// <summary>
        /// Same parameters as CreateP11Input_6, to which it forwards.
        /// </summary>
        public static void CreateP11Input_8<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, string __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, string __arg3, int __seq4, string __arg4, int __seq5, string __arg5, int __seq6, Expression<Func<TValue>> __arg6, int __seq7, TValue __arg7, int __seq8, EventCallback<TValue> __arg8) =>
            CreateP11Input_6(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4, __seq5, __arg5, __seq6, __arg6, __seq7, __arg7, __seq8, __arg8);

        /// <summary>
        /// Forwards to CreateValidationMessage_7.
        /// </summary>
        public static void CreateValidationMessage_9<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, Expression<Func<TValue>> __arg0) =>
            CreateValidationMessage_7(__builder, seq, __seq0, __arg0);

        /// <summary>
        /// Forwards to CreateP11Checkbox_3, so it sets IsDisabled before Label.
        /// </summary>
        public static void CreateP11Checkbox_10<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, bool __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4) =>
            CreateP11Checkbox_3(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);

        /// <summary>
        /// Identical to CreateP11Checkbox_10; both forward to CreateP11Checkbox_3.
        /// </summary>
        public static void CreateP11Checkbox_11<TValue>(RenderTreeBuilder __builder, int seq, int __seq0, bool __arg0, int __seq1, string __arg1, int __seq2, string __arg2, int __seq3, TValue __arg3, int __seq4, EventCallback<TValue> __arg4) =>
            CreateP11Checkbox_3(__builder, seq, __seq0, __arg0, __seq1, __arg1, __seq2, __arg2, __seq3, __arg3, __seq4, __arg4);
    }
}
