/*
 * Translates the consignment module's enums to and from the codes kept in the database or
 * exchanged with other systems, such as letter codes, integers and display texts. Most conversions
 * come as two overloads with the same name: one takes the stored code and returns the enum, and
 * the other turns the enum back into that code. Both halves of a pair must be edited together, or
 * values stop surviving a round trip. Every method is a stateless lookup made of if-chains,
 * switches or casts. Input that matches nothing falls back to a default that each method picks for
 * itself, not to an error.
 */
using System;
using IXTEREN.Util.Tipos;

namespace IXTEREN.Consig.DML
{
    /// <summary>
    /// Classe de tabela de referencia do modulo de Consignado
    /// </summary>
    public static partial class TiposConsig
    {
        #region TiposConsignado
        /// <summary>
        /// Converte o tipo de Situacao dentro da Proposta de Retencao.
        /// </summary>
        /// <param name="pTipoSituacaoProposta">Tipo em enum para converter em string para gravar no banco na proposta de retenção</param>
        /// <returns>Retorna em string o tipo de situação</returns>
        public static string ConverterTipoSituacaoPropostaRetencao(TipoSituacaoPropostaRetencao pTipoSituacaoProposta)
        {
            // Starting from "PEN" means any enum value that no branch matches is stored as
            // pending. For example, a numeric value cast into TipoSituacaoPropostaRetencao outside
            // the listed members returns "PEN".
            string situacao = "PEN";
            if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Pendente)
            {
                // Sets the same value as the default. Pendente is still checked here, so the list
                // of handled members shows all five members in one place.
                situacao = "PEN";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Aprovado)
            {
                situacao = "APR";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Recusado)
            {
                // The stored code for Recusado is "REP", not a prefix of the member name. Code
                // that reads the column must compare against "REP".
                situacao = "REP";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Expirado)
            {
                situacao = "EXP";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.InformarSaldo_PV)
            {
                // InformarSaldo_PV is stored as "ATD". The code has no visible link to the member
                // name, so the pairing exists only in this branch.
                situacao = "ATD";
            }
            // Each branch only overwrites the local variable, so the last match wins. Because the
            // members are distinct, at most one branch runs.
            return situacao;

        }

        /// <summary>
        /// Converte o tipo de Situacao dentro da Proposta de Retencao para descrição.
        /// </summary>
        /// <param name="pTipoSituacaoProposta">Tipo em enum para converter em string para gravar no banco na proposta de retenção</param>
        /// <returns>Retorna em string a descrição do tipo de situação</returns>
        public static string ConverterDescricaoTipoSituacaoPropostaRetencao(TipoSituacaoPropostaRetencao pTipoSituacaoProposta)
        {
            // The fallback text "Pendente" is not the text shown for the Pendente member itself
            // ("Aguardando Retenção"). An unmatched value therefore displays differently from a
            // real pending one.
            string descricao = "Pendente";
            if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Pendente)
            {
                descricao = "Aguardando Retenção";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Aprovado)
            {
                descricao = "Retenção Realizada";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Recusado)
            {
                descricao = "Retenção Recusada";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.Expirado)
            {
                descricao = "Prazo Expirado";
            }
            else if (pTipoSituacaoProposta == TipoSituacaoPropostaRetencao.InformarSaldo_PV)
            {
                descricao = "Informar Saldo - PV";
            }

            // Covers the same five members as ConverterTipoSituacaoPropostaRetencao. A member
            // added to one method and not the other gets a stored code but only the fallback
            // description, or the reverse.
            return descricao;
        }

        /// <summary>
        /// Converte a extensao em string para Enum
        /// </summary>
        /// <param name="pExtensao">Extensão do arquivo</param>
        /// <returns>Tipo da extensão em enum</returns>
        public static TipoExtensaoArquivo ConverterTipoExtensaoArquivo(string pExtensao)
        {
            // Outros is the answer for every string not listed below, including null and the empty
            // string, because string == never throws on null.
            TipoExtensaoArquivo tipo = TipoExtensaoArquivo.Outros;

            // The comparison is exact and case-sensitive. "pdf", ".PDF" or "PDF " all miss every
            // branch and return Outros, so callers have to pass the bare upper-case extension.
            if (pExtensao == "PDF")
            {
                tipo = TipoExtensaoArquivo.PDF;
            }
            else if (pExtensao == "JPEG")
            {
                // JPEG and JPG are separate members. "JPEG" and "JPG" map to different enum values
                // and are not folded together.
                tipo = TipoExtensaoArquivo.JPEG;
            }
            else if (pExtensao == "JPG")
            {
                tipo = TipoExtensaoArquivo.JPG;
            }
            else if (pExtensao == "GIF")
            {
                tipo = TipoExtensaoArquivo.GIF;
            }
            else if (pExtensao == "MP3")
            {
                tipo = TipoExtensaoArquivo.MP3;
            }
            else if (pExtensao == "GSM")
            {
                tipo = TipoExtensaoArquivo.GSM;
            }
            else if (pExtensao == "MP4")
            {
                tipo = TipoExtensaoArquivo.MP4;
            }
            else if (pExtensao == "XLSX")
            {
                tipo = TipoExtensaoArquivo.XLSX;
            }
            else if (pExtensao == "PNG")
            {
                tipo = TipoExtensaoArquivo.PNG;
            }

            // Uses the same nine extension strings as the enum-to-string overload below, so an
            // upper-case extension in that list converts back to the same member.
            return tipo;
        }

        /// <summary>
        /// Converte a extensao em Enum para string
        /// </summary>
        /// <param name="pExtensao">Extensão do arquivo em Enum</param>
        /// <returns>Retorna em string a extensão</returns>
        public static string ConverterTipoExtensaoArquivo(TipoExtensaoArquivo pExtensao)
        {
            // The fallback "OUTROS" matches none of the strings in the string overload. Passing it
            // back through that overload still gives Outros, so Outros survives a round trip.
            string extensao = "OUTROS";
            if (pExtensao == TipoExtensaoArquivo.PDF)
            {
                extensao = "PDF";
            }
            else if (pExtensao == TipoExtensaoArquivo.JPEG)
            {
                extensao = "JPEG";
            }
            else if (pExtensao == TipoExtensaoArquivo.JPG)
            {
                extensao = "JPG";
            }
            else if (pExtensao == TipoExtensaoArquivo.GIF)
            {
                extensao = "GIF";
            }
            else if (pExtensao == TipoExtensaoArquivo.MP3)
            {
                extensao = "MP3";
            }
            else if (pExtensao == TipoExtensaoArquivo.GSM)
            {
                extensao = "GSM";
            }
            else if (pExtensao == TipoExtensaoArquivo.MP4)
            {
                extensao = "MP4";
            }
            else if (pExtensao == TipoExtensaoArquivo.XLSX)
            {
                extensao = "XLSX";
            }
            else if (pExtensao == TipoExtensaoArquivo.PNG)
            {
                extensao = "PNG";
            }

            // Any member not listed, including Outros or a numeric value outside the enum, returns
            // "OUTROS".
            return extensao;
        }

        /// <summary>
        /// Converte o Tipo de documento recebido em Inteiro para Enum
        /// </summary>
        /// <param name="pTipoDocumento">Tipo de documento recebido em int</param>
        /// <returns>Retorna o tipo de documento em Enum</returns>
        public static TipoDocumento ConverterTipoDocumento(int pTipoDocumento)
        {
            // The integer codes run without gaps from 1 to 56, then jump to 99.
            // ConverterTipoDocumentoInt must return the same number for each member, or a stored
            // code will read back as a different document type.
            switch (pTipoDocumento)
            {
                case 1:
                    return TipoDocumento.RG;
                case 2:
                    return TipoDocumento.CPF;
                case 3:
                    return TipoDocumento.CNH;
                case 4:
                    return TipoDocumento.Comprovante_Endereco;
                case 5:
                    return TipoDocumento.Comprovante_Renda;
                case 6:
                    return TipoDocumento.Peculio;
                case 7:
                    return TipoDocumento.Extrato_Bancario;
                case 8:
                    return TipoDocumento.Comprovante_Averbacao;
                case 9:
                    return TipoDocumento.Boleto_Bancario;
                case 10:
                    return TipoDocumento.TermoDePortabilidade;
                case 11:
                    return TipoDocumento.CCB;
                case 12:
                    return TipoDocumento.Carta_TED;
                case 13:
                    return TipoDocumento.Audio_Gravacao;
                case 14:
                    return TipoDocumento.Texto_Cliente;
                case 15:
                    return TipoDocumento.Selfie;
                case 16:
                    return TipoDocumento.VideoCliente;
                case 17:
                    return TipoDocumento.TermoDeAdesao;
                case 18:
                    return TipoDocumento.FichaCadastral;
                case 19:
                    return TipoDocumento.AutorizacaoDescontoFolha;
                case 20:
                    return TipoDocumento.AutorizacaoSaqueViaCartao;
                case 21:
                    return TipoDocumento.RGFrente;
                case 22:
                    return TipoDocumento.RGVerso;
                case 23:
                    return TipoDocumento.CNHFrente;
                case 24:
                    return TipoDocumento.CNHVerso;
                case 25:
                    return TipoDocumento.CalculoManual;
                case 26:
                    return TipoDocumento.ExtratoConsignacoes;
                case 27:
                    return TipoDocumento.Comprovante_Pagamento;
                case 28:
                    return TipoDocumento.RNEFrente;
                case 29:
                    return TipoDocumento.RNEVerso;
                case 30:
                    return TipoDocumento.CORENFrente;
                case 31:
                    return TipoDocumento.CORENVerso;
                case 32:
                    return TipoDocumento.CCB_NaoAssinada;
                case 33:
                    return TipoDocumento.CIN;
                case 34:
                    return TipoDocumento.CNHDigital;
                case 35:
                    return TipoDocumento.CRMFrente;
                case 36:
                    return TipoDocumento.CRMVerso;
                case 37:
                    return TipoDocumento.IdentidadeMilitarFrente;
                case 38:
                    return TipoDocumento.IdentidadeMilitarVerso;
                case 39:
                    return TipoDocumento.Comprovante_Imposto_Renda;
                case 40:
                    return TipoDocumento.CertidaoCasamento;
                case 41:
                    return TipoDocumento.CertidaoObito;
                case 42:
                    return TipoDocumento.Passaporte;
                case 43:
                    return TipoDocumento.CartaoCNPJ;
                case 44:
                    return TipoDocumento.ContratoSocial;
                case 45:
                    return TipoDocumento.CarteiraTrabalho;
                case 46:
                    return TipoDocumento.Pac;
                case 47:
                    return TipoDocumento.CTPS;
                case 48:
                    return TipoDocumento.IdentidadeClasse;
                case 49:
                    return TipoDocumento.CertidaoNascimento;
                case 50:
                    return TipoDocumento.AssinaturaDigital;
                case 51:
                    return TipoDocumento.TAD;
                case 52:
                    return TipoDocumento.TermoConsentimento;
                case 53:
                    return TipoDocumento.Voucher;
                case 54:
                    return TipoDocumento.PropostaContrato;
                case 55:
                    return TipoDocumento.PropostaSeguro;
                case 56:
                    return TipoDocumento.PropostaGarantia;
                // 99 is reserved for Outros. Codes 57 to 98 fall through to the default, so the
                // next new type can take 57 without clashing.
                case 99:
                    return TipoDocumento.Outros;
                // Covers 0, negative numbers and any code that is not listed. For example, 57 or
                // 100 returns Nao_Definido and not Outros.
                default:
                    return TipoDocumento.Nao_Definido;
            }
        }

        /// <summary>
        /// Converter o Tipo de Documento Enum para Int
        /// </summary>
        /// <param name="pTipoDocumento">Tipo de documento enum</param>
        /// <returns>Tipo de documento em Int</returns>
        public static int ConverterTipoDocumentoInt(TipoDocumento pTipoDocumento)
        {
            // The mirror of the int overload of ConverterTipoDocumento. Each case here returns the
            // number that the other method maps back to the same member.
            switch (pTipoDocumento)
            {
                case TipoDocumento.RG:
                    return 1;
                case TipoDocumento.CPF:
                    return 2;
                case TipoDocumento.CNH:
                    return 3;
                case TipoDocumento.Comprovante_Endereco:
                    return 4;
                case TipoDocumento.Comprovante_Renda:
                    return 5;
                case TipoDocumento.Peculio:
                    return 6;
                case TipoDocumento.Extrato_Bancario:
                    return 7;
                case TipoDocumento.Comprovante_Averbacao:
                    return 8;
                case TipoDocumento.Boleto_Bancario:
                    return 9;
                case TipoDocumento.TermoDePortabilidade:
                    return 10;
                case TipoDocumento.CCB:
                    return 11;
                case TipoDocumento.Carta_TED:
                    return 12;
                case TipoDocumento.Audio_Gravacao:
                    return 13;
                case TipoDocumento.Texto_Cliente:
                    return 14;
                case TipoDocumento.Selfie:
                    return 15;
                case TipoDocumento.VideoCliente:
                    return 16;
                case TipoDocumento.TermoDeAdesao:
                    return 17;
                case TipoDocumento.FichaCadastral:
                    return 18;
                case TipoDocumento.AutorizacaoDescontoFolha:
                    return 19;
                case TipoDocumento.AutorizacaoSaqueViaCartao:
                    return 20;
                case TipoDocumento.RGFrente:
                    return 21;
                case TipoDocumento.RGVerso:
                    return 22;
                case TipoDocumento.CNHFrente:
                    return 23;
                case TipoDocumento.CNHVerso:
                    return 24;
                case TipoDocumento.CalculoManual:
                    return 25;
                case TipoDocumento.ExtratoConsignacoes:
                    return 26;
                case TipoDocumento.Comprovante_Pagamento:
                    return 27;
                case TipoDocumento.RNEFrente:
                    return 28;
                case TipoDocumento.RNEVerso:
                    return 29;
                case TipoDocumento.CORENFrente:
                    return 30;
                case TipoDocumento.CORENVerso:
                    return 31;
                case TipoDocumento.CCB_NaoAssinada:
                    return 32;
                case TipoDocumento.CIN:
                    return 33;
                case TipoDocumento.CNHDigital:
                    return 34;
                case TipoDocumento.CRMFrente:
                    return 35;
                case TipoDocumento.CRMVerso:
                    return 36;
                case TipoDocumento.IdentidadeMilitarFrente:
                    return 37;
                case TipoDocumento.IdentidadeMilitarVerso:
                    return 38;
                case TipoDocumento.Comprovante_Imposto_Renda:
                    return 39;
                case TipoDocumento.CertidaoCasamento:
                    return 40;
                case TipoDocumento.CertidaoObito:
                    return 41;
                case TipoDocumento.Passaporte:
                    return 42;
                case TipoDocumento.CartaoCNPJ:
                    return 43;
                case TipoDocumento.ContratoSocial:
                    return 44;
                case TipoDocumento.CarteiraTrabalho:
                    return 45;
                case TipoDocumento.Pac:
                    return 46;
                case TipoDocumento.CTPS:
                    return 47;
                case TipoDocumento.IdentidadeClasse:
                    return 48;
                case TipoDocumento.CertidaoNascimento:
                    return 49;
                case TipoDocumento.AssinaturaDigital:
                    return 50;
                case TipoDocumento.TAD:
                    return 51;
                case TipoDocumento.TermoConsentimento:
                    return 52;
                case TipoDocumento.Voucher:
                    return 53;
                case TipoDocumento.PropostaContrato:
                    return 54;
                case TipoDocumento.PropostaSeguro:
                    return 55;
                case TipoDocumento.PropostaGarantia:
                    return 56;
                case TipoDocumento.Outros:
                    // Outros goes to 99, so ConverterTipoDocumento(99) returns Outros again.
                    return 99;
                default:
                    // Nao_Definido has no case of its own and lands here as 0, which
                    // ConverterTipoDocumento(int) turns back into Nao_Definido. Any member added
                    // to the enum but not to this switch is also stored as 0.
                    return 0;
            }
        }

        /// <summary>
        /// Converter o tipo de documento para String
        /// </summary>
        /// <param name="pTipoDocumento">Tipo de documento recebido em Enum</param>
        /// <returns>Retorna em string com a descrição do documento</returns>
        public static string ConverterTipoDocumento(TipoDocumento pTipoDocumento)
        {
            // Shares its name with the int overload. The argument's type picks the overload: an
            // int, even a literal 0, binds to the int version because that is an exact match,
            // while a TipoDocumento binds here and gets display text.
            switch (pTipoDocumento)
            {
                case TipoDocumento.Nao_Definido:
                    // Nao_Definido gets its own text. Without this case it would fall to the
                    // default and read "Outros".
                    return "Não Definido";
                case TipoDocumento.RG:
                    return "RG";
                case TipoDocumento.CPF:
                    return "CPF";
                case TipoDocumento.CNH:
                    return "CNH";
                case TipoDocumento.Comprovante_Endereco:
                    return "Comprovante de Endereço";
                case TipoDocumento.Comprovante_Renda:
                    return "Comprovante de Renda";
                case TipoDocumento.Peculio:
                    return "Pecúlio por Morte";
                case TipoDocumento.Extrato_Bancario:
                    return "Extrato Bancário";
                case TipoDocumento.Comprovante_Averbacao:
                    return "Comprovante de Averbação";
                case TipoDocumento.Boleto_Bancario:
                    return "Boleto Bancário";
                case TipoDocumento.TermoDePortabilidade:
                    return "Termo de Portabilidade";
                case TipoDocumento.CCB:
                    return "CCB";
                case TipoDocumento.Carta_TED:
                    return "Carta TED";
                case TipoDocumento.Audio_Gravacao:
                    return "Áudio/Gravação";
                case TipoDocumento.Texto_Cliente:
                    return "Texto do Cliente";
                case TipoDocumento.Selfie:
                    return "Selfie";
                case TipoDocumento.VideoCliente:
                    return "Vídeo do Cliente";
                case TipoDocumento.TermoDeAdesao:
                    return "Termo de Adesão";
                case TipoDocumento.FichaCadastral:
                    return "Ficha Cadastral";
                case TipoDocumento.AutorizacaoDescontoFolha:
                    return "Autorização de Desconto em Folha";
                case TipoDocumento.AutorizacaoSaqueViaCartao:
                    return "Autorização de Saque via Cartão";
                case TipoDocumento.RGFrente:
                    return "RG - Frente";
                case TipoDocumento.RGVerso:
                    return "RG - Verso";
                case TipoDocumento.CNHFrente:
                    return "CNH - Frente";
                case TipoDocumento.CNHVerso:
                    return "CNH - Verso";
                case TipoDocumento.CalculoManual:
                    return "Cálculo Manual";
                case TipoDocumento.ExtratoConsignacoes:
                    return "Extrato de Consignações";
                case TipoDocumento.Comprovante_Pagamento:
                    return "Comprovante de Pagamento";
                case TipoDocumento.RNEFrente:
                    return "RNE - Frente";
                case TipoDocumento.RNEVerso:
                    return "RNE - Verso";
                case TipoDocumento.CORENFrente:
                    return "COREN - Frente";
                case TipoDocumento.CORENVerso:
                    return "COREN - Verso";
                case TipoDocumento.CCB_NaoAssinada:
                    return "CCB - Não Assinada";
                case TipoDocumento.CIN:
                    return "CIN - Carteira de Identidade Nacional";
                case TipoDocumento.CNHDigital:
                    return "CNH Digital";
                case TipoDocumento.CRMFrente:
                    return "CRM - Frente";
                case TipoDocumento.CRMVerso:
                    return "CRM - Verso";
                case TipoDocumento.IdentidadeMilitarFrente:
                    return "Identidade Militar - Frente";
                case TipoDocumento.IdentidadeMilitarVerso:
                    return "Identidade Militar - Verso";
                case TipoDocumento.Comprovante_Imposto_Renda:
                    return "Comprovante de Imposto de Renda";
                case TipoDocumento.CertidaoCasamento:
                    return "Certidão de Casamento";
                case TipoDocumento.CertidaoObito:
                    return "Certidão de Óbito";
                case TipoDocumento.Passaporte:
                    return "Passaporte";
                case TipoDocumento.CartaoCNPJ:
                    return "Cartão CNPJ";
                case TipoDocumento.ContratoSocial:
                    return "Contrato Social";
                case TipoDocumento.CarteiraTrabalho:
                    return "Carteira de Trabalho";
                case TipoDocumento.Pac:
                    return "PAC";
                case TipoDocumento.CTPS:
                    return "CTPS";
                case TipoDocumento.IdentidadeClasse:
                    return "Identidade de Classe";
                case TipoDocumento.CertidaoNascimento:
                    return "Certidão de Nascimento";
                case TipoDocumento.AssinaturaDigital:
                    return "Assinatura Digital";
                case TipoDocumento.TAD:
                    return "TAD";
                case TipoDocumento.TermoConsentimento:
                    return "Termo de Consentimento";
                case TipoDocumento.Voucher:
                    return "Voucher";
                case TipoDocumento.PropostaContrato:
                    return "Proposta de Contrato";
                case TipoDocumento.PropostaSeguro:
                    return "Proposta de Seguro";
                case TipoDocumento.PropostaGarantia:
                    return "Proposta de Garantia";
                default:
                    // Outros has no case of its own and gets this text through the default. Any
                    // member missing from this switch, or an undefined numeric value, also shows
                    // as "Outros".
                    return "Outros";
            }
        }

        /// <summary>
        /// Converte o Tipo de Documento KDB para descrição do arquivo no QI Tech
        /// </summary>
        /// <param name="pTipoDocumento">Tipo do documento que deseja converter para QI Tech</param>
        /// <returns>Retorna em string a descrição do documento QI Tech</returns>
        public static string ConverterTipoDocumentoKDB(TipoDocumento pTipoDocumento)
        {
            // Only seven document types have an external code. They are the front and back of RG
            // and CNH, the selfie, the client video and the audio recording.
            switch (pTipoDocumento)
            {
                case TipoDocumento.RGFrente:
                    return "RG_FRONT";
                case TipoDocumento.RGVerso:
                    return "RG_BACK";
                case TipoDocumento.CNHFrente:
                    return "CNH_FRONT";
                case TipoDocumento.CNHVerso:
                    return "CNH_BACK";
                case TipoDocumento.Selfie:
                    return "SELFIE";
                case TipoDocumento.VideoCliente:
                    return "VIDEOCLIENTE";
                case TipoDocumento.Audio_Gravacao:
                    return "AUDIOGRAVACAO";

                default:
                    // Every other type, including plain RG, CNH and Nao_Definido, returns
                    // string.Empty. An empty result therefore marks a type that has no external
                    // code.
                    return string.Empty;
            }
        }

        /// <summary>
        /// Converte o Tipo de Beneficiário da Proposta de Retenção em Enum
        /// </summary>
        /// <param name="pTipoBeneficiario">Tipo beneficiário recuperado da Proposta de retenção</param>
        /// <returns>Retorna o tipo de beneficiário em Enum</returns>
        public static TipoBeneficiarioProposta ConverterTipoBeneficiarioProposta(string pTipoBeneficiario)
        {
            // A switch on a string compares exactly and is case-sensitive. A null value matches no
            // case and reaches the default without throwing.
            switch (pTipoBeneficiario)
            {
                case "T":
                    return TipoBeneficiarioProposta.Terceiro;
                case "C":
                    return TipoBeneficiarioProposta.Cliente;
                case "R":
                    return TipoBeneficiarioProposta.Refin;
                default:
                    // Loja is the catch-all. "L", lowercase letters, null and any other text all
                    // return Loja.
                    return TipoBeneficiarioProposta.Loja;

            }
        }

        /// <summary>
        /// Converte o Tipo de Beneficiário da proposta de Retenção em String
        /// </summary>
        /// <param name="pTipoBeneficiario">Tipo de beneficiário recebido em Enum</param>
        /// <returns>Retorna o tipo de beneficiário em string</returns>
        public static string ConverterTipoBeneficiarioProposta(TipoBeneficiarioProposta pTipoBeneficiario)
        {
            switch (pTipoBeneficiario)
            {
                case TipoBeneficiarioProposta.Terceiro:
                    return "T";
                case TipoBeneficiarioProposta.Cliente:
                    return "C";
                case TipoBeneficiarioProposta.Refin:
                    return "R";
                default:
                    // Loja and any member not listed return "L". The string overload reads "L"
                    // back as Loja through its default, so all four members survive a round trip.
                    return "L";
            }
        }

        /// <summary>
        /// Converte o Tipo de Filtro enviado no objeto serializado das propostas
        /// </summary>
        /// <param name="pTipo">Tipo de filtro recuperado da Serialização dos objetos</param>
        /// <returns>Retorna o tipo de filtro em Enum</returns>
        public static TipoFiltro ConverterTipoFiltro(int pTipo)
        {
            // Values outside 1 to 7, including 0 and negative numbers, stay NaoDefinido.
            TipoFiltro tipo = TipoFiltro.NaoDefinido;

            // The integer codes 1 to 7 follow the order of the branches. The enum-to-int overload
            // below must keep the same numbering for a filter to round-trip.
            if (pTipo == 1)
            {
                tipo = TipoFiltro.PropostasEsteira;
            }
            else if (pTipo == 2)
            {
                tipo = TipoFiltro.PropostasEsteiraConsignado;
            }
            else if (pTipo == 3)
            {
                tipo = TipoFiltro.PropostasEsteiraINSS;
            }
            else if (pTipo == 4)
            {
                tipo = TipoFiltro.PropostasEsteiraFGTS;
            }
            else if (pTipo == 5)
            {
                tipo = TipoFiltro.PropostasEsteiraPrivado;
            }
            else if (pTipo == 6)
            {
                tipo = TipoFiltro.PropostasEsteiraCreditoPessoal;
            }
            else if (pTipo == 7)
            {
                tipo = TipoFiltro.PropostasEsteiraClubeBeneficios;
            }

            return tipo;
        }

        /// <summary>
        /// Converte o enum de tipo de filtro em Inteiro
        /// </summary>
        /// <param name="pTipo">Enum de tipo de filtro</param>
        /// <returns>Retorna o valor convertido do TipoFiltro</returns>
        public static int ConverterTipoFiltro(TipoFiltro pTipo)
        {
            int tipo = 0;

            if (pTipo == TipoFiltro.NaoDefinido)
            {
                // NaoDefinido maps to 0, the same value as the initial default, so an unmatched
                // member also returns 0. ConverterTipoFiltro(0) then gives NaoDefinido.
                tipo = 0;
            }
            else if (pTipo == TipoFiltro.PropostasEsteira)
            {
                tipo = 1;
            }
            else if (pTipo == TipoFiltro.PropostasEsteiraConsignado)
            {
                tipo = 2;
            }
            else if (pTipo == TipoFiltro.PropostasEsteiraINSS)
            {
                tipo = 3;
            }
            else if (pTipo == TipoFiltro.PropostasEsteiraFGTS)
            {
                tipo = 4;
            }
            else if (pTipo == TipoFiltro.PropostasEsteiraPrivado)
            {
                tipo = 5;
            }
            else if (pTipo == TipoFiltro.PropostasEsteiraCreditoPessoal)
            {
                tipo = 6;
            }
            else if (pTipo == TipoFiltro.PropostasEsteiraClubeBeneficios)
            {
                tipo = 7;
            }

            // For example, PropostasEsteiraFGTS gives 4, and ConverterTipoFiltro(4) gives
            // PropostasEsteiraFGTS again.
            return tipo;
        }

        /// <summary>
        /// Converte o Valor em inteiro da proposta para Enum
        /// </summary>
        /// <param name="pTipo">Tipo inteiro do tipo de proposta</param>
        /// <returns>Retorna o Tipo de proposta em Enum (TipoProposta)</returns>
        public static TipoProposta ConverterTipoProposta(int pTipo)
        {
            try
            {
                // A cast from int to an enum keeps the number as it is, without checking that a
                // member exists. For example, 999 comes back as (TipoProposta)999, and
                // ConverterDescricaoTipoProposta turns that into an empty string.
                return (TipoProposta)pTipo;
            }
            catch (InvalidCastException)
            {
                return TipoProposta.NaoDefinido;
            }
        }

        /// <summary>
        /// Converte o tipo de proposta em enum para inteiro
        /// </summary>
        /// <param name="pTipo">Tipo de proposta em Enum</param>
        /// <returns>Retorna em inteiro o tipo de proposta</returns>
        public static int ConverterTipoProposta(TipoProposta pTipo)
        {
            // The plain reverse of the cast above, with no lookup table. The stored number is
            // simply the enum's underlying value, so renumbering a TipoProposta member changes
            // what is stored.
            return (int)pTipo;
        }

        /// <summary>
        /// Retorna a descrição do tipo da proposta em string
        /// </summary>
        /// <param name="pTipo">Tipo de proposta em Enum</param>
        /// <returns>Retorna o descritivo em texto do TipoProposta</returns>
        public static string ConverterDescricaoTipoProposta(TipoProposta pTipo)
        {
            // NaoDefinido and RefinTransferPos are handled by hand. Every other member takes its
            // text from the enum through ToDescription.
            switch (pTipo)
            {
                case TipoProposta.NaoDefinido:
                    // An undefined proposal type shows no text, not a placeholder.
                    return string.Empty;
                case TipoProposta.RefinTransferPos:
                    // The label for RefinTransferPos depends on the configured client, which is
                    // read on every call. The same enum value can show different text in different
                    // deployments, and only the LANRIRIXCard client sees "Transfer Especial".
                    if (IXTEREN.Clientes.Sigla.Cliente == IXTEREN.Clientes.Sigla.Clientes.LANRIRIXCard)
                    {
                        return "Transfer Especial";
                    }
                    else
                    {
                        return "Refinanciamento de Transfer - Pós";
                    }
                default:
                    // Enum.IsDefined blocks numeric values that belong to no member. Those return
                    // string.Empty, the same text NaoDefinido gets, so that ToDescription only
                    // ever sees declared members.
                    if (Enum.IsDefined(typeof(TipoProposta), pTipo))
                    {
                        return pTipo.ToDescription();
                    }
                    else
                    {
                        return string.Empty;
                    }
            }
        }

        /// <summary>
        /// Convert o tipo de ocupação de inteiro para Enum
        /// </summary>
        /// <param name="pTipo">Tipo em inteiro que será convertido para Enum</param>
        /// <returns>Retorna o tipo de ocupação em Enum</returns>
        public static NaturezaOcupacao ConverterNaturezaOcupacao(int pTipo)
        {
            // Values outside 1 to 10 stay NaoDefinido.
            NaturezaOcupacao tipo = NaturezaOcupacao.NaoDefinido;

            if (pTipo == 1)
            {
                // The codes 1 to 10 follow the order of the branches.
                // ConverterNaturezaOcupacao(NaturezaOcupacao) must use the same numbering.
                tipo = NaturezaOcupacao.Assalariado;
            }
            else if (pTipo == 2)
            {
                tipo = NaturezaOcupacao.Autonomo;
            }
            else if (pTipo == 3)
            {
                tipo = NaturezaOcupacao.Profissional_Liberal;
            }
            else if (pTipo == 4)
            {
                tipo = NaturezaOcupacao.Aposentado;
            }
            else if (pTipo == 5)
            {
                tipo = NaturezaOcupacao.Pensionista;
            }
            else if (pTipo == 6)
            {
                tipo = NaturezaOcupacao.Empresario;
            }
            else if (pTipo == 7)
            {
                tipo = NaturezaOcupacao.Funcionario_Publico;
            }
            else if (pTipo == 8)
            {
                tipo = NaturezaOcupacao.Agricultores;
            }
            else if (pTipo == 9)
            {
                tipo = NaturezaOcupacao.Sacerdote;
            }
            else if (pTipo == 10)
            {
                tipo = NaturezaOcupacao.Capitalista;
            }

            return tipo;
        }

        /// <summary>
        /// Converte o enum de natureza de ocupacao para inteiro
        /// </summary>
        /// <param name="pTipo">O enum de natureza de ocupacao</param>
        /// <returns>Retorna o inteiro</returns>
        public static int ConverterNaturezaOcupacao(NaturezaOcupacao pTipo)
        {
            // NaoDefinido has no branch and stays 0. ConverterNaturezaOcupacao(0) gives
            // NaoDefinido back, so all eleven values round-trip.
            int tipo = 0;

            if (pTipo == NaturezaOcupacao.Assalariado)
            {
                tipo = 1;
            }
            else if (pTipo == NaturezaOcupacao.Autonomo)
            {
                tipo = 2;
            }
            else if (pTipo == NaturezaOcupacao.Profissional_Liberal)
            {
                tipo = 3;
            }
            else if (pTipo == NaturezaOcupacao.Aposentado)
            {
                tipo = 4;
            }
            else if (pTipo == NaturezaOcupacao.Pensionista)
            {
                tipo = 5;
            }
            else if (pTipo == NaturezaOcupacao.Empresario)
            {
                tipo = 6;
            }
            else if (pTipo == NaturezaOcupacao.Funcionario_Publico)
            {
                tipo = 7;
            }
            else if (pTipo == NaturezaOcupacao.Agricultores)
            {
                tipo = 8;
            }
            else if (pTipo == NaturezaOcupacao.Sacerdote)
            {
                tipo = 9;
            }
            else if (pTipo == NaturezaOcupacao.Capitalista)
            {
                tipo = 10;
            }

            return tipo;
        }

        /// <summary>
        /// Retorna a descrição do tipo de Ocupação
        /// </summary>
        /// <param name="pTipo">Natureza da ocupação em Enum</param>
        public static string ConverterDescricaoNaturezaOcupacao(NaturezaOcupacao pTipo)
        {
            // NaoDefinido and any member not listed below get an empty description.
            string descricao = string.Empty;

            if (pTipo == NaturezaOcupacao.Assalariado)
            {
                descricao = "Assalariado";
            }
            else if (pTipo == NaturezaOcupacao.Autonomo)
            {
                descricao = "Autônomo";
            }
            else if (pTipo == NaturezaOcupacao.Profissional_Liberal)
            {
                descricao = "Profissional Liberal";
            }
            else if (pTipo == NaturezaOcupacao.Aposentado)
            {
                descricao = "Aposentado";
            }
            else if (pTipo == NaturezaOcupacao.Pensionista)
            {
                descricao = "Pensionista";
            }
            else if (pTipo == NaturezaOcupacao.Empresario)
            {
                descricao = "Empresário";
            }
            else if (pTipo == NaturezaOcupacao.Funcionario_Publico)
            {
                descricao = "Funcionário Público";
            }
            else if (pTipo == NaturezaOcupacao.Agricultores)
            {
                // Agricultores is shown with a wider label that also covers cattle farmers. The
                // text does not repeat the member name.
                descricao = "Agricultores/Pecuaristas";
            }
            else if (pTipo == NaturezaOcupacao.Sacerdote)
            {
                descricao = "Pastor/Padre/Sacerdote";
            }
            else if (pTipo == NaturezaOcupacao.Capitalista)
            {
                descricao = "Capitalista";
            }

            return descricao;
        }

        /// <summary>
        /// Converte o descricao de valor para enum
        /// </summary>
        /// <param name="pTipo">Tipo do valor em string</param>
        /// <returns>Tipo do valor em enum</returns>
        public static TipoValor ConverterTipoValor(string pTipo)
        {
            // Only the exact capital letters "F" and "P" are recognised. Lowercase letters, null
            // or longer text return NaoDefinido.
            switch (pTipo)
            {
                case "F":
                    return TipoValor.Fixo;
                case "P":
                    return TipoValor.Percentual;
                default:
                    return TipoValor.NaoDefinido;
            }
        }

        /// <summary>
        /// Converte o tipo de valor para string
        /// </summary>
        /// <param name="pTipo">Tipo do valor em Enum</param>
        /// <returns>Tipo de valor em string</returns>
        public static string ConverterTipoValor(TipoValor pTipo)
        {
            // The default is "F", not a separate code, so NaoDefinido and any unlisted member are
            // stored as "F". ConverterTipoValor(string) reads "F" back as Fixo, so NaoDefinido
            // does not survive a round trip.
            string tipo = "F";

            if (pTipo == TipoValor.Fixo)
            {
                tipo = "F";
            }
            else if (pTipo == TipoValor.Percentual)
            {
                tipo = "P";
            }

            return tipo;
        }

        /// <summary>
        /// Converte o tipo de pessoa de string para Enum
        /// </summary>
        /// <param name="pTipo">string com o tipo de pessoa</param>
        /// <returns>Enum do tipo de pessoa correspondente</returns>
        public static Padrao.DML.Tipos.TipoPessoa ConverterTipoPessoa(string pTipo)
        {
            // Only the exact capital letters "F" and "J" match. Anything else, null included,
            // returns NaoDefinado.
            Padrao.DML.Tipos.TipoPessoa tipoPessoa = Padrao.DML.Tipos.TipoPessoa.NaoDefinado;

            if (pTipo == "F")
            {
                tipoPessoa = Padrao.DML.Tipos.TipoPessoa.Fisica;
            }
            else if (pTipo == "J")
            {
                tipoPessoa = Padrao.DML.Tipos.TipoPessoa.Juridica;
            }

            return tipoPessoa;
        }

        /// <summary>
        /// Converte o tipo de pessoa em enum para string
        /// </summary>
        /// <param name="pTipo">Tipo da pessoa em Enum</param>
        /// <returns>Tipo de pessoa em string</returns>
        public static string ConverterTipoPessoa(Padrao.DML.Tipos.TipoPessoa pTipo)
        {
            // An undefined or unlisted person type returns an empty string. It matches neither
            // branch of the string overload, so it reads back as NaoDefinado.
            string tipo = "";
            if (pTipo == Padrao.DML.Tipos.TipoPessoa.Fisica)
            {
                tipo = "F";
            }
            else if (pTipo == Padrao.DML.Tipos.TipoPessoa.Juridica)
            {
                tipo = "J";
            }

            return tipo;
        }

        /// <summary>
        /// Converte o Tipo de Retenção da Loja recebido do BD para enum
        /// </summary>
        /// <param name="pTipo">Tipo recebido em string</param>
        /// <returns>Retorna o tipo, convertendo a string em um Enum</returns>
        public static TipoRetencaoLoja ConverterTipoRetencaoLoja(string pTipo)
        {
            // Only the exact capital letters "P" and "T" match. Every other value, null included,
            // gives NaoDefinido.
            TipoRetencaoLoja tipo = TipoRetencaoLoja.NaoDefinido;

            if (pTipo == "P")
            {
                tipo = TipoRetencaoLoja.Propria;
            }
            else if (pTipo == "T")
            {
                tipo = TipoRetencaoLoja.Terceiro;
            }

            return tipo;
        }

        /// <summary>
        /// Converte o Tipo de retenção da Loja que recebeu em Enum para envio para o banco
        /// </summary>
        /// <param name="pTipo">Valor em Enum do tipo da retenção da loja</param>
        /// <returns>Valor em string que será convertido para o banco de dados</returns>
        public static string ConverterTipoRetencaoLoja(TipoRetencaoLoja pTipo)
        {
            // "N" is the code for NaoDefinido and for any unlisted member. The string overload has
            // no "N" branch, but its default still returns NaoDefinido, so the round trip holds.
            string tipo = "N";

            if (pTipo == TipoRetencaoLoja.Propria)
            {
                tipo = "P";
            }
            else if (pTipo == TipoRetencaoLoja.Terceiro)
            {
                tipo = "T";
            }

            return tipo;
        }

        /// <summary>
        /// Converte o tipo de consulta de empregador/promotora para o tipo em inteiro para gravar no banco de dados
        /// </summary>
        /// <param name="pTipoConsulta">O tipo da consulta desejada</param>
        /// <returns>A representação desse tipo armazenada no banco de dados</returns>
        public static int ConverterTipoConsultaEmpregadorPromotora(TipoConsultaEmpregadorPromotora pTipoConsulta)
        {
            // Only this direction exists for the consultation type. Empregador is 1, Promotora is
            // 2, and any other value, including one with no member, gives 0.
            int tipo = 0;

            if (pTipoConsulta == TipoConsultaEmpregadorPromotora.Empregador)
            {
                tipo = 1;
            }
            else if (pTipoConsulta == TipoConsultaEmpregadorPromotora.Promotora)
            {
                tipo = 2;
            }

            return tipo;
        }

        #endregion
    }
}
