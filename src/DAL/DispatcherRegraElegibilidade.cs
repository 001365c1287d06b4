/*
 * Reads and saves eligibility rules together with their criteria through stored procedures. The
 * three query methods each call a different procedure, and all pass the result to
 * PreencherListaRegrasElegibilidade. That helper folds a flat result, with one row per criterion
 * and the rule columns repeated, into rules that each hold their criteria, and it expects the rows
 * of one rule to be adjacent. Insert and update run inside a transaction on AcessoTabelasJD.dados:
 * they write the rule row, then each criterion, then commit, and any exception rolls back and is
 * rethrown. Update replaces the whole criteria set by deleting and reinserting it, while insert
 * takes the new rule's key from the last slot of its parameter array.
 */
using IXTEREN.Consig.DML;
using IXTEREN.Util.DAL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace IXTEREN.Consig.DAL
{
    public class DispatcherRegraElegibilidade : DispatcherBaseJD
    {
        #region Procedures Regras de Elegibilidade

        private static readonly string PROC_REGRA_ELEGIBILIDADE_CONSULTAR = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_CONSULTAR_V2";
        private static readonly string PROC_REGRA_ELEGIBILIDADE_CONSULTAR_COD_MOTOR = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_CONSULTAR_COD_MOTOR_V1";
        private static readonly string PROC_REGRA_ELEGIBILIDADE_CONSULTAR_TABELA = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_CONSULTAR_TABELA_V1";

        private static readonly string PROC_REGRA_ELEGIBILIDADE_INSERIR = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_INSERIR_V2";
        private static readonly string PROC_REGRA_ELEGIBILIDADE_ATUALIZAR = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_ATUALIZAR_V2";
        private static readonly string PROC_REGRA_ELEGIBILIDADE_CRITERIO_LIMPAR = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_CRITERIO_LIMPAR_V1";
        private static readonly string PROC_REGRA_ELEGIBILIDADE_CRITERIO_INSERIR = "IXTEREN_SP_REGRAS_ELEGIBILIDADE_CRITERIO_INSERIR_V1";
        #endregion

        /// <summary>
        /// Método para consultar as regras de elegibilidades baseado em um critério, se nenhum critério for informado, o método irá retornar
        /// todos os registros cadastrados na base de dados.
        /// </summary>
        /// <param name="pCodRegra">Código da Regra</param>
        public List<RegraElegibilidade> ConsultarRegrasElegibilidade(int? pCodRegra = null)
        {
            // Both branches of the conditional need one type, so DBNull.Value is cast to object
            // and the int? value is boxed. A null code reaches the procedure as SQL NULL, which
            // the summary describes as returning all rules.
            Object[] objArrayParan = new Object[] { pCodRegra == null ? (object)DBNull.Value : pCodRegra };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherRegraElegibilidade.PROC_REGRA_ELEGIBILIDADE_CONSULTAR, ref objArrayParan);

            return PreencherListaRegrasElegibilidade(ds);
        }

        /// <summary>
        /// Filters by credit engine code and returns rules in the same shape as the other queries.
        /// The list is empty, not null, when nothing matches.
        /// </summary>
        public List<RegraElegibilidade> ConsultarRegrasPorCodMotor(int pCodMotorCredito)
        {
            Object[] objArrayParan = new Object[] { pCodMotorCredito };
            DataSet ds = AcessoTabelasJD.ObterRegistros(DispatcherRegraElegibilidade.PROC_REGRA_ELEGIBILIDADE_CONSULTAR_COD_MOTOR, ref objArrayParan);

            return PreencherListaRegrasElegibilidade(ds);
        }

        /// <summary>
        /// Atualiza uma Regra de Elegibilidade e seus respectivos critérios de elegibilidade, essa operação é executada como transação
        /// </summary>
        /// <param name="pRegraElegibilidade">Objeto da Regra de Elegibilidade a ser atualizado na base de dados</param>
        public void AtualizarRegra(RegraElegibilidade pRegraElegibilidade)
        {
            try
            {
                // Every procedure call below runs on the same connection object under this
                // transaction, so a failure in any criterion also undoes the rule update.
                AcessoTabelasJD.dados.BeginTrans();
                Object[] objArrayParan = new Object[] { pRegraElegibilidade.CodRegraElegibilidade,
                                                    pRegraElegibilidade.Nome,
                                                    pRegraElegibilidade.CodMotorCredito,
                                                    pRegraElegibilidade.NumeroCessao,
                                                    };

                objArrayParan = TratarValoresNulos(objArrayParan);

                AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_ELEGIBILIDADE_ATUALIZAR, ref objArrayParan);

                // The criteria are cleared before reinsertion, so the saved set always equals
                // pRegraElegibilidade.Criterios. Criteria removed from the list disappear, and an
                // empty list leaves the rule with none.
                Object[] objArrayParanCritLimpar = new Object[] { pRegraElegibilidade.CodRegraElegibilidade };

                objArrayParanCritLimpar = TratarValoresNulos(objArrayParanCritLimpar);
                AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_ELEGIBILIDADE_CRITERIO_LIMPAR, ref objArrayParanCritLimpar);

                // If Criterios is null, this foreach throws NullReferenceException, which the
                // catch turns into a rollback.
                foreach (RegraElegibilidadeCriterio regraElegibilidadeCriterio in pRegraElegibilidade.Criterios)
                {
                    // The trailing 0 takes the same position as the output slot in the rule
                    // insert. Its value is not read back here.
                    Object[] objArrayParanCrit = new Object[] { pRegraElegibilidade.CodRegraElegibilidade,
                                                        regraElegibilidadeCriterio.IntervaloCapitalSocial,
                                                        regraElegibilidadeCriterio.IntervaloMargem,
                                                        regraElegibilidadeCriterio.IntervaloVinculoMeses,
                                                        regraElegibilidadeCriterio.IntervalosPrazos,
                                                        0};

                    objArrayParanCrit = TratarValoresNulos(objArrayParanCrit);
                    AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_ELEGIBILIDADE_CRITERIO_INSERIR, ref objArrayParanCrit);
                }
                // Commit is reached only after the rule update, the criteria delete and every
                // criterion insert have all succeeded.
                AcessoTabelasJD.dados.Commit();
            }
            catch (Exception)
            {
                // A bare throw rethrows the original exception with its stack trace. If Rollback
                // itself throws, that exception propagates instead.
                AcessoTabelasJD.dados.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Insere o objeto completo da Regra de Elegibilidade na tabela, essa transação é realizada como transação
        /// </summary>
        /// <param name="pRegraElegibilidade">Objeto de Regra de Elegibilidades</param>
        public void IncluirRegra(RegraElegibilidade pRegraElegibilidade)
        {
            try
            {
                AcessoTabelasJD.dados.BeginTrans();
                Int32 key = 0;

                // CodRegraElegibilidade is not sent. The trailing 0 only reserves the output slot,
                // and the procedure writes the generated key into it through the ref array.
                Object[] objArrayParan = new Object[] { pRegraElegibilidade.Nome,
                                        pRegraElegibilidade.CodMotorCredito,
                                        pRegraElegibilidade.NumeroCessao,
                                        0 //Saída: Código identity gerado no insert.
                                      };

                objArrayParan = TratarValoresNulos(objArrayParan);

                AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_ELEGIBILIDADE_INSERIR, ref objArrayParan);

                // The key is read from the last index, so new input parameters must be added
                // before the output slot. Unboxing with (Int32) throws InvalidCastException if the
                // value comes back as any other numeric type, such as long or decimal.
                key = (Int32)objArrayParan[objArrayParan.Length - 1];

                foreach (RegraElegibilidadeCriterio regraElegibilidadeCriterio in pRegraElegibilidade.Criterios)
                {
                    // Criteria link to the freshly generated key, not to any code already set on
                    // the object passed in.
                    Object[] objArrayParanCrit = new Object[] { key,
                                                        regraElegibilidadeCriterio.IntervaloCapitalSocial,
                                                        regraElegibilidadeCriterio.IntervaloMargem,
                                                        regraElegibilidadeCriterio.IntervaloVinculoMeses,
                                                        regraElegibilidadeCriterio.IntervalosPrazos,
                                                        0};
                    objArrayParanCrit = TratarValoresNulos(objArrayParanCrit);


                    AcessoTabelasJD.ExecutarRequisicao(PROC_REGRA_ELEGIBILIDADE_CRITERIO_INSERIR, ref objArrayParanCrit);
                }
                AcessoTabelasJD.dados.Commit();
            }
            catch (Exception)
            {
                AcessoTabelasJD.dados.Rollback();
                throw;
            }
        }

        /// <summary>
        /// Consulta a tabela Regras de Elegibilidade (Produto/Tabela) baseado no ID da Tabela passado
        /// </summary>
        /// <param name="pIdTabela">ID da tabela na qual será buscada as Regras de Elegibilidade</param>
        /// <returns>Lista de Regras de Elegibilidade</returns>
        public List<RegraElegibilidade> ConsultarRegras_IDTabela(int pIdTabela)
        {
            // Looks rules up by product table id and shapes the result like the other queries.
            Object[] objArrayParan = new Object[] { pIdTabela };

            DataSet ds = AcessoTabelasJD.ObterRegistros(PROC_REGRA_ELEGIBILIDADE_CONSULTAR_TABELA, ref objArrayParan);

            return PreencherListaRegrasElegibilidade(ds);
        }

        #region Métodos Auxiliares

        private List<RegraElegibilidade> PreencherListaRegrasElegibilidade(DataSet ds)
        {
            List<RegraElegibilidade> retorno = new List<RegraElegibilidade>();

            // When the check on table 0 fails, an empty list is returned, so callers can always
            // iterate without a null check.
            if (!ValidaConteudoDataSet(ds, 0))
            {
                return retorno;
            }

            IEnumerator<DataRow> rows = ds.Tables[0].AsEnumerable().GetEnumerator();
            // The previous code starts at 0, so the first row with a nonzero RECODELI opens a new
            // rule.
            Int32 codRegraAnterior = 0;
            
            RegraElegibilidade objRegraElegibilidade = null;

            while (rows.MoveNext())
            {
                DataRow row = rows.Current;

                // A new rule starts whenever RECODELI differs from the previous row's value. For
                // example, rows coded 5, 5, 7, 5 give three rules: rule 5 with two criteria, rule
                // 7 with one, and a second rule 5 with one. This is why the procedures must return
                // rows ordered by rule.
                if (codRegraAnterior != row.FieldToInt("RECODELI"))
                {
                    codRegraAnterior = row.FieldToInt("RECODELI");

                    objRegraElegibilidade = new RegraElegibilidade();
                    objRegraElegibilidade.CodRegraElegibilidade = row.FieldToInt("RECODELI");
                    objRegraElegibilidade.Nome = row.FieldToString("RENOMEELI");
                    objRegraElegibilidade.CodMotorCredito = row.FieldToInt("RECODMOTOR");
                    objRegraElegibilidade.NumeroCessao = row.FieldToString("RENRCESS");
                    retorno.Add(objRegraElegibilidade);
                }

                RegraElegibilidadeCriterio objRegraElegibilidadeCrit = new RegraElegibilidadeCriterio();
                // The criterion's CodCriterio receives RECODELI, the same value as its parent
                // rule's code.
                objRegraElegibilidadeCrit.CodCriterio = row.FieldToInt("RECODELI");
                objRegraElegibilidadeCrit.IntervaloCapitalSocial = row.FieldToString("ECCAPSOC");
                objRegraElegibilidadeCrit.IntervaloMargem = row.FieldToString("ECMARGEM");
                objRegraElegibilidadeCrit.IntervaloVinculoMeses = row.FieldToString("ECVINCEMPR");
                objRegraElegibilidadeCrit.IntervalosPrazos = row.FieldToString("ECPRAZO");

                // The criterion attaches to the rule most recently opened, which is the group that
                // the current row belongs to.
                objRegraElegibilidade.AddCriterio(objRegraElegibilidadeCrit);
            }

            return retorno;
        }

        #endregion
    }
}
