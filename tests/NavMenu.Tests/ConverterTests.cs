/*
 * Checks, through TypeDescriptor, the converters of the two menu item types and of the CssFilePath
 * property, fixing how they name, create and offer values.
 */
using System;
using System.ComponentModel;
using VelroRel.NavMenu;
using Xunit;

namespace NavMenu.Tests
{
    public class ConverterTests
    {
        [Theory]
        [InlineData(typeof(NavMenuItem))]
        [InlineData(typeof(NavMenuSubItem))]
        public void ItemConverterNamesItsTypeAndMakesNewItems(Type type)
        {
            TypeConverter converter = TypeDescriptor.GetConverter(type);

            // A fresh instance is written as its type's short name and null as empty text, while
            // null or empty input text each yields a new instance of the type.
            Assert.Equal(type.Name, converter.ConvertTo(Activator.CreateInstance(type), typeof(string)));
            Assert.Equal(string.Empty, converter.ConvertTo(null, typeof(string)));
            Assert.IsType(type, converter.ConvertFrom(null));
            Assert.IsType(type, converter.ConvertFrom(string.Empty));
            // Objects of any other type are refused with ArgumentException instead of being named.
            Assert.Throws<ArgumentException>(() => converter.ConvertTo(new object(), typeof(string)));
        }

        [Fact]
        public void CssFilePathOffersTheBuiltInStylesheetAndTakesOtherText()
        {
            // The converter is read from the property descriptor, so it is the one declared on
            // CssFilePath.
            TypeConverter converter = TypeDescriptor.GetProperties(new VelroRel.NavMenu.NavMenu())["CssFilePath"].Converter;

            Assert.True(converter.GetStandardValuesSupported());
            Assert.Equal(new[] { "内建CSS样式文件" }, converter.GetStandardValues());
            // The list is not exclusive, so a path other than the built-in entry can still be
            // typed.
            Assert.False(converter.GetStandardValuesExclusive());
        }
    }
}
