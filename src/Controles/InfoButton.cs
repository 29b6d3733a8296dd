/*
 * Button whose Text is derived from two bindable strings. Whenever either changes, Atualizar sets
 * Text to TextoAuxiliar, or to PlaceHolder while TextoAuxiliar is null or empty.
 */
using Xamarin.Forms;

namespace GarriNix.Controles
{
    /// <summary>
    /// Button showing TextoAuxiliar, or PlaceHolder while TextoAuxiliar is empty.
    /// </summary>
    public class InfoButton : Button
    {
        public static readonly BindableProperty PlaceHolderProperty =
            BindableProperty.Create(nameof(PlaceHolder), typeof(string), typeof(InfoButton), string.Empty, propertyChanged: Atualizar);

        public static readonly BindableProperty TextoAuxiliarProperty =
            BindableProperty.Create(nameof(TextoAuxiliar), typeof(string), typeof(InfoButton), string.Empty, propertyChanged: Atualizar);

        public string PlaceHolder
        {
            get { return (string)GetValue(PlaceHolderProperty); }
            set { SetValue(PlaceHolderProperty, value); }
        }

        public string TextoAuxiliar
        {
            get { return (string)GetValue(TextoAuxiliarProperty); }
            set { SetValue(TextoAuxiliarProperty, value); }
        }

        /// <summary>
        /// Shared by both properties, so Text is recomputed whichever one is set, in any order. For
        /// example, PlaceHolder "Title" with TextoAuxiliar "" shows "Title"; setting TextoAuxiliar
        /// to "Budget" then shows "Budget". A Text set directly is overwritten on the next change.
        /// </summary>
        static void Atualizar(BindableObject bindable, object oldvalue, object newvalue)
        {
            InfoButton botao = (InfoButton)bindable;
            botao.Text = string.IsNullOrEmpty(botao.TextoAuxiliar) ? botao.PlaceHolder : botao.TextoAuxiliar;
        }
    }
}
