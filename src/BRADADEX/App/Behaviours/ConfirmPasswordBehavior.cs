/*
 * Attaches to an Entry and, on each change to its text, compares the new text with the text of
 * CompareToEntry. The entry is coloured red on a mismatch and set back to the default colour on a
 * match.
 */
using Xamarin.Forms;

namespace BRADADEX.App.Behaviours
{
    /// <summary>
    /// Colours the entry red while its text differs from the text of CompareToEntry.
    /// </summary>
    public class ConfirmPasswordBehavior : Behavior<Entry>
    {
        /// <summary>
        /// A bindable property, so CompareToEntry can be bound to another Entry rather than set in
        /// code.
        /// </summary>
        public static readonly BindableProperty CompareToEntryProperty =
            BindableProperty.Create(nameof(CompareToEntry), typeof(Entry), typeof(ConfirmPasswordBehavior));

        public Entry CompareToEntry
        {
            get { return (Entry)GetValue(CompareToEntryProperty); }
            set { SetValue(CompareToEntryProperty, value); }
        }

        protected override void OnAttachedTo(Entry bindable)
        {
            base.OnAttachedTo(bindable);
            // This handler is removed again in OnDetachingFrom, so a detached entry stops
            // recolouring.
            bindable.TextChanged += OnEntryTextChanged;
        }

        protected override void OnDetachingFrom(Entry bindable)
        {
            bindable.TextChanged -= OnEntryTextChanged;
            base.OnDetachingFrom(bindable);
        }

        /// <summary>
        /// The comparison is ordinal and case-sensitive. Only edits to this entry trigger it, so a
        /// later change to CompareToEntry alone does not recolour this entry.
        /// </summary>
        private void OnEntryTextChanged(object sender, TextChangedEventArgs e)
        {
            ((Entry)sender).TextColor = e.NewTextValue == CompareToEntry.Text ? Color.Default : Color.Red;
        }
    }
}
