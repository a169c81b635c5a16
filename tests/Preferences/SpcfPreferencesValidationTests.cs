/*
 * Tests values and validation on a bare SpcfPreferences, with no provider involved. Validators
 * attach to a single key through GetValueValidatorList, or to the whole set through ValidatorList.
 * Validate returns a list of exceptions that is empty when every check passes. The tests also
 * cover the range, list and regex validators on their own.
 */
using Intuit.Spc.Foundations.Component.Preferences;
using Intuit.Spc.Foundations.Portability;
using Intuit.Spc.Foundations.Portability.Collections;
using Xunit;

namespace Intuit.Spc.Foundations.Tests.Preferences
{
    public class SpcfPreferencesValidationTests
    {
        /// <summary>
        /// A set-level validator that passes only while the set holds at least one key.
        /// </summary>
        private class NonEmptyValidator : ISpcfPreferencesValidator
        {
            public bool IsValid(SpcfPreferences preferences)
            {
                return preferences.KeyList.Size > 0;
            }
        }

        [Fact]
        public void ValuesComeBackAndValidateNamesTheKeyWhoseValueFails()
        {
            SpcfPreferences prefs = new SpcfPreferences();
            prefs.Add("count", (object)5);
            prefs.Add("color", "red");
            prefs.Add("code", "AB-12");
            Assert.Equal(5, prefs.GetValueObject("count"));
            Assert.Equal("red", prefs.GetValueString("color"));

            // The range is 1 to 10, both ends inclusive, so the starting value 5 passes.
            prefs.GetValueValidatorList("count").Add(new SpcfRangeValidator<int>(1, true, 10, true));
            SpcfListValidator colors = SpcfListValidator.CreateInstance();
            colors.ValidValueList.Add("red");
            colors.ValidValueList.Add("blue");
            prefs.GetValueValidatorList("color").Add(colors);
            // The pattern requires two uppercase letters, a hyphen and digits, so "AB-12" matches.
            prefs.GetValueValidatorList("code").Add(SpcfRegexValidator.CreateInstance("^[A-Z]{2}-[0-9]+$"));
            Assert.Equal(0, prefs.Validate().Size);
            Assert.True(prefs.IsValid());

            // 11 is above the inclusive bound 10, so exactly one failure comes back, carrying the
            // key, the value and the set.
            prefs.SetValue("count", 11);
            SpcfList<SpcfPreferencesManagerException> failures = prefs.Validate();

            Assert.Equal(1, failures.Size);
            SpcfPreferencesValueValidationException failure = Assert.IsType<SpcfPreferencesValueValidationException>(failures.GetItem(0));
            Assert.Equal("count", failure.Key);
            Assert.Equal(11, failure.Val);
            Assert.Same(prefs, failure.Preferences);
        }

        [Fact]
        public void ValidateListsEveryFailureUnlessAskedToStopAtTheFirst()
        {
            SpcfPreferences prefs = new SpcfPreferences();
            prefs.Add("count", (object)0);
            // Both bounds are exclusive, so 0 and 20 fail and only 10 passes.
            prefs.GetValueValidatorList("count").Add(new SpcfRangeValidator<int>(0, false, 20, false));
            SpcfList<object> values = SpcfArrayList<object>.CreateInstance<object>();
            values.Add(20);
            // Adding to an existing key appends, so "count" ends up holding 0, 20 and 10, three
            // values in all.
            prefs.Add("count", values);
            prefs.Add("count", (object)10);
            prefs.ValidatorList.Add(new NonEmptyValidator());
            Assert.Equal(3, prefs.GetValueList("count").Size);

            // One failure each for 0 and 20. The set-level validator passes because a key exists.
            Assert.Equal(2, prefs.Validate().Size);
            // With true, validation stops after the first failure.
            Assert.Equal(1, prefs.Validate(true).Size);
            Assert.False(prefs.IsValid());

            // With no keys left, only NonEmptyValidator fails. That failure is reported as the
            // set-level exception type, which names the validator.
            prefs.RemoveKey("count");
            SpcfPreferencesValidationException failure = Assert.IsType<SpcfPreferencesValidationException>(prefs.Validate().GetItem(0));
            Assert.IsType<NonEmptyValidator>(failure.PreferencesValidator);
        }

        [Fact]
        public void RangeValidatorRejectsOtherTypesNullAndReversedBounds()
        {
            // The lower bound 1 is inclusive and the upper bound 10 is exclusive.
            SpcfRangeValidator<int> range = new SpcfRangeValidator<int>(1, true, 10, false);
            Assert.True(range.IsValid(1));
            Assert.False(range.IsValid(10));
            // A value of another type, or null, fails rather than throwing.
            Assert.False(range.IsValid("5"));
            Assert.False(range.IsValid(null));
            Assert.Throws<SpcfIllegalArgumentException>(() => new SpcfRangeValidator<int>(3, true, 2, true));
            // A null lower bound leaves the range open below. Strings compare in order, so "a"
            // passes and "z" is above "m".
            SpcfRangeValidator<string> open = new SpcfRangeValidator<string>(null, true, "m", true);
            Assert.True(open.IsValid("a"));
            Assert.False(open.IsValid("z"));
        }

        [Fact]
        public void ListAndRegexValidatorsMatchAsDocumented()
        {
            // An empty list accepts nothing, not even null. Once null is listed, it is accepted.
            SpcfListValidator list = new SpcfListValidator();
            Assert.False(list.IsValid(null));
            list.ValidValueList.Add(null);
            list.ValidValueList.Add(7);
            Assert.True(list.IsValid(null));
            Assert.True(list.IsValid(7));
            Assert.False(list.IsValid(8));

            // An unanchored pattern matches anywhere in the string. The anchored one has to match
            // the whole string.
            Assert.True(new SpcfRegexValidator("b+").IsValid("abbc"));
            Assert.False(new SpcfRegexValidator("^b+$").IsValid("abbc"));
            Assert.True(new SpcfRegexValidator("^ABC$", 1).IsValid("abc"));
            // Null never matches, even against ".*".
            Assert.False(new SpcfRegexValidator(".*").IsValid(null));
        }

        [Fact]
        public void StringAccessRejectsOtherTypesAndUnknownKeys()
        {
            SpcfPreferences prefs = new SpcfPreferences();
            prefs.Add("count", (object)5);
            // A stored int cannot be read as a string. A missing key reads as null, but setting it
            // throws, and a blank key is refused.
            Assert.Throws<SpcfClassCastException>(() => prefs.GetValueString("count"));
            Assert.Null(prefs.GetValueObject("missing"));
            Assert.Throws<SpcfPreferencesDataNotFoundException>(() => prefs.SetValue("missing", 1));
            Assert.Throws<SpcfIllegalArgumentException>(() => prefs.Add(" ", "x"));
        }
    }
}
