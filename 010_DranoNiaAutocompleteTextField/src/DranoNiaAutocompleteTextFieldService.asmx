<%@ WebService Language="C#" Class="DranoNia.AutocompleteTextField.DranoNiaAutocompleteTextFieldService, DranoNia.AutocompleteTextField" %>
