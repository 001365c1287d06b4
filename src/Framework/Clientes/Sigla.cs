/*
 * Reads the current customer, its products and its integrations from environment variables once,
 * when the class is first used, into settable static properties. Ler splits each value on commas,
 * trims the names and parses them case-insensitively into the enum. An unset or blank variable
 * gives the default list. Is, Any, HasProduct and HasIntegration only compare against those
 * properties, so a test that sets them changes every later answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace IXTEREN.Clientes
{
    /// <summary>
    /// The current customer of this installation, with its products and integrations. Read from
    /// the settings IXTEREN_SIGLA (customer, default Default), IXTEREN_SIGLA_PRODUTOS and
    /// IXTEREN_SIGLA_INTEGRACOES (comma-separated names); tests may set them directly.
    /// </summary>
    public static class Sigla
    {
        public enum Clientes
        {
            /// <summary>
            /// Default is the first member, so it has the value 0 and is the customer when
            /// IXTEREN_SIGLA is unset.
            /// </summary>
            Default,
            BemporLote, Caldetra, CalmeVio, DRAVIBEX, Dornenia, Dornenor, DorviTro, ElsaNor, Emprestimo_Caixa,
            FORTALEZA_CALMEDOR, GARMERO, Influenza, JallaVoCCB, LANMEREN, LANRIRIX, LANRIRIXCard, LANTAVIK, LansaFen,
            Lanvevel, LorriNex, MV, MiteTia, NORDEVAN_GOVERNADOR_VALADARES, NORVOZA, Orbital, PREVIDENCIA_MUNICIPAL,
            QUADARIO, QiTech, Quarelio, Raldalor, Random, Renromex, SELVOVAN, Solvivia, VALLEMEX, VeldeLia, VelmeVel, Vetor
        }

        /// <summary>
        /// Only the first parsed name is kept, so "QiTech,Vetor" makes the customer QiTech.
        /// </summary>
        public static Clientes Cliente { get; set; } = Ler("IXTEREN_SIGLA", new List<Clientes> { Clientes.Default }).First();

        public static List<ProdutoIXTEREN> Produtos { get; set; } = Ler("IXTEREN_SIGLA_PRODUTOS", new List<ProdutoIXTEREN>());

        public static List<IntegracaoAPI> Integracoes { get; set; } = Ler("IXTEREN_SIGLA_INTEGRACOES", new List<IntegracaoAPI>());

        /// <summary>
        /// Unlike the three properties above, this is read from the environment on every access, so
        /// a change to the variable shows at once.
        /// </summary>
        public static string NomeSistema => Environment.GetEnvironmentVariable("IXTEREN_NOME_SISTEMA") ?? "Consig";

        public static bool Is(Clientes pCliente) => Cliente == pCliente;

        /// <summary>
        /// With no arguments the array is empty, so the result is false.
        /// </summary>
        public static bool Any(params Clientes[] pClientes) => pClientes.Contains(Cliente);

        public static bool HasProduct(ProdutoIXTEREN pProduto) => Produtos.Contains(pProduto);

        public static bool HasIntegration(IntegracaoAPI pIntegracao) => Integracoes.Contains(pIntegracao);

        /// <summary>
        /// A name that matches no member makes Enum.Parse throw, which surfaces when the static
        /// properties are first initialized.
        /// </summary>
        private static List<T> Ler<T>(string pVariavel, List<T> pPadrao) where T : struct, Enum
        {
            string valor = Environment.GetEnvironmentVariable(pVariavel);
            if (string.IsNullOrWhiteSpace(valor))
                return pPadrao;
            // RemoveEmptyEntries with TrimEntries drops blank items, so "QiTech, ,Posbancos" gives
            // two names.
            return valor.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                        .Select(v => Enum.Parse<T>(v, true)).ToList();
        }
    }

    public static class SiglaExtensions
    {
        /// <summary>
        /// Returns the member name unchanged, e.g. Clientes.MiteTia gives "MiteTia".
        /// </summary>
        public static string GetTema(Sigla.Clientes pCliente) => pCliente.ToString();
    }

    public enum ProdutoIXTEREN
    {
        Posbancos,
        Consignado_QiTech,
        ProductLanlaLorCartao
    }

    public enum IntegracaoAPI
    {
        APIBancarizador, Cabure, CelCoin, Credilink, Hbi, HivePlace, IXTERENAverbacaoWebAPI, J17Operacoes, KardBank,
        Livecas, Neurotech, PartnerOne, PeakConsig, PostBanco, QiSign, QiTech, Qitech, RBMConsig, SantandoBoletos,
        UY3Simplifica, UnicoFacial
    }
}

namespace IXTEREN.Clientes.Atributos
{
    /// <summary>
    /// Allowed once per field; the constructor's params array lets a single attribute list several
    /// integrations.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public class IntegracaoAPIVinculadoAttribute : Attribute
    {
        public IntegracaoAPIVinculadoAttribute(params IntegracaoAPI[] pIntegracoes)
        {
            Integracoes = pIntegracoes;
        }

        public IntegracaoAPI[] Integracoes { get; }
    }
}

namespace IXTEREN.Clientes.DML
{
}
