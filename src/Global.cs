using Microsoft.SmallVisualBasic.Library;

public sealed partial class Global
{
    //
    //  Global Variable:  _ProEnd
    //
    private static Primitive _p__proend;

    //
    //  Global Variable:  _ErrorAtToken
    //
    private static Primitive _p__errorattoken;

    //
    //  Global Variable:  _ErrorAtLine
    //
    private static Primitive _p__erroratline;

    //
    //  Global Variable:  _UnknownCommand
    //
    private static Primitive _p__unknowncommand;

    //
    //  Global Variable:  _UnknownToken
    //
    private static Primitive _p__unknowntoken;

    //
    //  Global Variable:  _Unexpected
    //
    private static Primitive _p__unexpected;

    //
    //  Global Variable:  _InvalidDuration
    //
    private static Primitive _p__invalidduration;

    //
    //  Global Variable:  _NoMsg
    //
    private static Primitive _p__nomsg;

    //
    //  Global Variable:  _NoSound
    //
    private static Primitive _p__nosound;

    //
    //  Global Variable:  _NoLoop
    //
    private static Primitive _p__noloop;

    //
    //  Global Variable:  _ForNotComplete
    //
    private static Primitive _p__fornotcomplete;

    //
    //  Global Variable:  _IsExpected
    //
    private static Primitive _p__isexpected;

    //
    //  Global Variable:  _NoStepValue
    //
    private static Primitive _p__nostepvalue;

    //
    //  Global Variable:  _NotFound
    //
    private static Primitive _p__notfound;

    //
    //  Global Variable:  _StartsWithDigit
    //
    private static Primitive _p__startswithdigit;

    //
    //  Global Variable:  _SingleHyphen
    //
    private static Primitive _p__singlehyphen;

    //
    //  Global Variable:  _InvalidSymbol
    //
    private static Primitive _p__invalidsymbol;

    //
    //  Global Variable:  _NoFor
    //
    private static Primitive _p__nofor;

    //
    //  Global Variable:  _NoWhile
    //
    private static Primitive _p__nowhile;

    //
    //  Global Variable:  _WrongCounterName
    //
    private static Primitive _p__wrongcountername;

    //
    //  Global Variable:  _NoRightOperand
    //
    private static Primitive _p__norightoperand;

    //
    //  Global Variable:  _SaveChanges
    //
    private static Primitive _p__savechanges;

    //
    //  Global Variable:  _ConfirmCllosing
    //
    private static Primitive _p__confirmcllosing;

    //
    //  Global Variable:  _DiscardChanges
    //
    private static Primitive _p__discardchanges;

    //
    //  Global Variable:  _CancelClosing
    //
    private static Primitive _p__cancelclosing;

    //
    //  Global Variable:  _Condition
    //
    private static Primitive _p__condition;

    //
    //  Global Array:  CounterNames
    //
    private static Primitive _p_counternames;

    //
    //  Global Array:  LettersMap
    //
    private static Primitive _p_lettersmap;

    //
    //  Global Variable:  _TRUE
    //
    private static Primitive _p__true;

    //
    //  Global Variable:  _FALSE
    //
    private static Primitive _p__false;

    //
    //  Global Variable:  _IF
    //
    private static Primitive _p__if;

    //
    //  Global Variable:  _ELSEIF
    //
    private static Primitive _p__elseif;

    //
    //  Global Variable:  _ELSE
    //
    private static Primitive _p__else;

    //
    //  Global Variable:  _ENDIF
    //
    private static Primitive _p__endif;

    //
    //  Global Variable:  _AND
    //
    private static Primitive _p__and;

    //
    //  Global Variable:  _OR
    //
    private static Primitive _p__or;

    //
    //  Global Variable:  _WHILE
    //
    private static Primitive _p__while;

    //
    //  Global Variable:  _WEND
    //
    private static Primitive _p__wend;

    //
    //  Global Variable:  _FOR
    //
    private static Primitive _p__for;

    //
    //  Global Variable:  _TO
    //
    private static Primitive _p__to;

    //
    //  Global Variable:  _STEP
    //
    private static Primitive _p__step;

    //
    //  Global Variable:  _NEXT
    //
    private static Primitive _p__next;

    //
    //  Global Variable:  _EXITLOOP
    //
    private static Primitive _p__exitloop;

    //
    //  Global Variable:  _WRITE
    //
    private static Primitive _p__write;

    //
    //  Global Variable:  _LINE
    //
    private static Primitive _p__line;

    //
    //  Global Variable:  _READ
    //
    private static Primitive _p__read;

    //
    //  Global Variable:  _TEXT
    //
    private static Primitive _p__text;

    //
    //  Global Variable:  _NUMBER
    //
    private static Primitive _p__number;

    //
    //  Global Variable:  _RANDOM
    //
    private static Primitive _p__random;

    //
    //  Global Variable:  _WAIT
    //
    private static Primitive _p__wait;

    //
    //  Global Variable:  _SOUND
    //
    private static Primitive _p__sound;

    //
    //  Global Variable:  _BEEP
    //
    private static Primitive _p__beep;

    //
    //  Global Variable:  _BELL
    //
    private static Primitive _p__bell;

    //
    //  Global Variable:  _DING
    //
    private static Primitive _p__ding;

    //
    //  Global Variable:  _CLICK
    //
    private static Primitive _p__click;

    //
    //  Global Variable:  _CHIME
    //
    private static Primitive _p__chime;

    //
    //  Global Variable:  _INTEGRALDIVISION
    //
    private static Primitive _p__integraldivision;

    //
    //  Global Variable:  _COMMENTSYMBOL
    //
    private static Primitive _p__commentsymbol;

    //
    //  Global Constant:  BasicWords
    //
    private static Primitive _p_basicwords;

    //
    //  Global Constant:  CommandsCompletionList
    //
    private static Primitive _p_commandscompletionlist;

    //
    //  Global Constant:  OperatorsCompletionList
    //
    private static Primitive _p_operatorscompletionlist;

    //
    //  Global Constant:  Opertors
    //
    private static Primitive _p_opertors;

    //
    //  Global Constant:  FontNames
    //
    private static Primitive _p_fontnames;

    //
    //  Global Constant:  _SettingsFile
    //
    private static Primitive _p__settingsfile;

    //
    //  Global Constant:  _Settings
    //
    private static Primitive _p__settings;

    //
    //  Global Constant:  ops
    //
    private static Primitive _p_ops;

    //
    //  Global Constant:  _enTRUE
    //
    private static Primitive _p__entrue;

    //
    //  Global Constant:  _enFALSE
    //
    private static Primitive _p__enfalse;

    //
    //  Global Constant:  _enIF
    //
    private static Primitive _p__enif;

    //
    //  Global Constant:  _enELSEIF
    //
    private static Primitive _p__enelseif;

    //
    //  Global Constant:  _enELSE
    //
    private static Primitive _p__enelse;

    //
    //  Global Constant:  _enENDIF
    //
    private static Primitive _p__enendif;

    //
    //  Global Constant:  _enAND
    //
    private static Primitive _p__enand;

    //
    //  Global Constant:  _enOR
    //
    private static Primitive _p__enor;

    //
    //  Global Constant:  _enWHILE
    //
    private static Primitive _p__enwhile;

    //
    //  Global Constant:  _enWEND
    //
    private static Primitive _p__enwend;

    //
    //  Global Constant:  _enFOR
    //
    private static Primitive _p__enfor;

    //
    //  Global Constant:  _enTO
    //
    private static Primitive _p__ento;

    //
    //  Global Constant:  _enSTEP
    //
    private static Primitive _p__enstep;

    //
    //  Global Constant:  _enNEXT
    //
    private static Primitive _p__ennext;

    //
    //  Global Constant:  _enEXITLOOP
    //
    private static Primitive _p__enexitloop;

    //
    //  Global Constant:  _enWRITE
    //
    private static Primitive _p__enwrite;

    //
    //  Global Constant:  _enLINE
    //
    private static Primitive _p__enline;

    //
    //  Global Constant:  _enREAD
    //
    private static Primitive _p__enread;

    //
    //  Global Constant:  _enTEXT
    //
    private static Primitive _p__entext;

    //
    //  Global Constant:  _enNUMBER
    //
    private static Primitive _p__ennumber;

    //
    //  Global Constant:  _enRANDOM
    //
    private static Primitive _p__enrandom;

    //
    //  Global Constant:  _enWAIT
    //
    private static Primitive _p__enwait;

    //
    //  Global Constant:  _enSOUND
    //
    private static Primitive _p__ensound;

    //
    //  Global Constant:  _enBEEP
    //
    private static Primitive _p__enbeep;

    //
    //  Global Constant:  _enBELL
    //
    private static Primitive _p__enbell;

    //
    //  Global Constant:  _enDING
    //
    private static Primitive _p__ending;

    //
    //  Global Constant:  _enCLICK
    //
    private static Primitive _p__enclick;

    //
    //  Global Constant:  _enCHIME
    //
    private static Primitive _p__enchime;

    //
    //  Global Constant:  _enINTEGRALDIVISION
    //
    private static Primitive _p__enintegraldivision;

    //
    //  Global Constant:  _enCOMMMENTSYMBOL
    //
    private static Primitive _p__encommmentsymbol;

    //
    //  Global Constant:  orgtokes
    //
    private static Primitive _p_orgtokes;

    //
    //  Global Constant:  desttokes
    //
    private static Primitive _p_desttokes;

    //
    //  Global Array:  statements
    //
    private static Primitive _p_statements;

    //
    //  Global Array:  LineIndex
    //
    private static Primitive _p_lineindex;

    //
    //  Global Array:  Tokens
    //
    private static Primitive _p_tokens;

    //
    //  Global Array:  Vars
    //
    private static Primitive _p_vars;

    //
    //  Global Array:  WhileStack
    //
    private static Primitive _p_whilestack;

    //
    //  Global Array:  ForStack
    //
    private static Primitive _p_forstack;

    //
    //  Global Variable:  _KeywordsColor
    //
    private static Primitive _p__keywordscolor;

    //
    //  Global Constant:  EditorTextBox
    //
    private static Primitive _p_editortextbox;

    //
    //  Global Constant:  lblFormat
    //
    private static Primitive _p_lblformat;

    //
    //  Global Constant:  lblLine
    //
    private static Primitive _p_lblline;

    //
    //  Global Constant:  Terminated
    //
    private static Primitive _p_terminated;

    //
    //  Global Variable:  _ColoringRequested
    //
    private static Primitive _p__coloringrequested;

    //
    //  Global Variable:  _StillColoring
    //
    private static Primitive _p__stillcoloring;

    //
    //  Global Variable:  _Initializing
    //
    private static Primitive _p__initializing;

    //
    //  Global Variable:  _IndentLevel
    //
    private static Primitive _p_indentlevel;

    //
    //  Global Array:  ConvertToEnSahla
    //
    private static Primitive _p_converttoensahla;

    //
    //  Global Variable:  TokenIndex
    //
    private static Primitive _p_tokenindex;
}
