-- The book-updater service: it fills in the catalogue (lib_books) from the library's own system and
-- checks the book codes that readers and stations have read (bk_books_caches).

-- The codes of the library's books whose info was never updated.
CREATE OR REPLACE FUNCTION public.book_book_code_get(p_library_id uuid)
RETURNS TABLE (book_code text)
LANGUAGE sql STABLE AS $$
    SELECT b.book_code FROM public.lib_books b
    WHERE b.library_id = p_library_id AND b.date_updated IS NULL
    ORDER BY b.id;
$$;

-- Name, place and kind of the library's book with that code (added when missing), updated now.
-- plpgsql: it_book_id_get is in Terminal.sql, which runs later.
CREATE OR REPLACE FUNCTION public.book_book_info_update(p_book_code text, p_book_name text, p_book_place text,
                                                        p_is_book integer, p_library_id uuid)
RETURNS void
LANGUAGE plpgsql AS $$
DECLARE
    v_id integer := public.it_book_id_get(p_library_id, p_book_code, p_book_name);
BEGIN
    UPDATE public.lib_books
    SET book_name = p_book_name, book_place = p_book_place, is_book = coalesce(p_is_book, is_book), date_updated = now()
    WHERE id = v_id;
END
$$;

-- As book_book_info_update, with the authors and the state.
CREATE OR REPLACE FUNCTION public.book_book_full_info_update(p_book_code text, p_book_name text, p_authors_name text,
                                                             p_book_place text, p_is_book integer, p_library_id uuid,
                                                             p_state_id integer)
RETURNS void
LANGUAGE sql AS $$
    SELECT public.book_book_info_update(p_book_code, p_book_name, p_book_place, p_is_book, p_library_id);
    UPDATE public.lib_books SET authors_name = p_authors_name, state_id = p_state_id
    WHERE library_id = p_library_id AND book_code = p_book_code;
$$;

-- The library's cached codes not checked yet, oldest first.
CREATE OR REPLACE FUNCTION public.book_books_cache_get(p_library_id uuid)
RETURNS TABLE (book_code text)
LANGUAGE sql STABLE AS $$
    SELECT c.book_code FROM public.bk_books_caches c
    WHERE c.library_id = p_library_id AND NOT c.is_checked
    ORDER BY c.date_created, c.book_code;
$$;

-- The state of the library's book with that code; its cached code is checked now.
CREATE OR REPLACE FUNCTION public.book_book_keeping_update(p_library_id uuid, p_book_code text, p_state_id integer)
RETURNS void
LANGUAGE sql AS $$
    UPDATE public.lib_books SET state_id = p_state_id WHERE library_id = p_library_id AND book_code = p_book_code;
    UPDATE public.bk_books_caches SET is_checked = true, date_checked = now()
    WHERE library_id = p_library_id AND book_code = p_book_code;
$$;

-- The book-updater service is service type 1 (not seeded: added here when missing).
-- plpgsql: mon_service_online_set is in FaceDetect.sql, which runs later.
CREATE OR REPLACE FUNCTION public.book_service_online_set(p_library_id uuid, p_version text)
RETURNS void
LANGUAGE plpgsql AS $$
BEGIN
    INSERT INTO public.mon_service_types (id, name) VALUES (1, 'Book updater') ON CONFLICT (id) DO NOTHING;
    PERFORM public.mon_service_online_set(p_library_id, 1, p_version);
END
$$;
