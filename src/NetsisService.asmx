<%@ WebService Language="C#" Class="NetsisEntegrasyon.NetsisService" %>
